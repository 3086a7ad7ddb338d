/*
 * The settings of the office integration in one Office application: the application, whether the
 * integration is installed for it, and how Outlook handles a sent mail.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public class OfficeComponent
    {
        public OiApplication Application { get; set; }

        public bool Installed { get; set; }

        public OutlookSendMode SendMode { get; set; }
    }
}
