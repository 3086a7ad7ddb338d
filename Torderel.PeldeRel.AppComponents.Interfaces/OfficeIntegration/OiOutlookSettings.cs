/*
 * Outlook settings of the office integration: the format mails are saved in (a member name of
 * Outlook's save-as types) and how the attachments folder is waited for after its removal.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public class OiOutlookSettings
    {
        public string SaveFormat { get; set; }

        public int AttachmentPathDeleteRepeatCount { get; set; }

        public int AttachmentPathDeleteTimeout { get; set; }
    }
}
