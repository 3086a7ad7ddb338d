/*
 * A profile for archiving an Office document: besides the base settings, the comment a new
 * revision gets by default, whether the revision dialog and the revision's mask are left out, and
 * whether the document is closed once archived.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    public class OiProfileArchive : OiProfileBase
    {
        public OiProfileArchive()
        {
        }

        public OiProfileArchive(OiApplication application) : base(application)
        {
        }

        public string DefaultComment { get; set; }

        public bool HideRevisionComment { get; set; }

        public bool HideRevisionMask { get; set; }

        public bool ArchiveAndClose { get; set; }
    }
}
