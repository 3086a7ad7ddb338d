/*
 * A profile for adding an Office document or a mail to an existing DMS document: whether the
 * revision dialog is left out, and the archive-mail profile whose mail settings apply to an added
 * mail; the configuration also names the archive profile and the query profile it builds on.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    public class OiProfileAdd : OiProfileBase
    {
        public OiProfileAdd()
        {
        }

        public OiProfileAdd(OiApplication application) : base(application)
        {
        }

        public bool HideRevisionComment { get; set; }

        public OiProfileArchiveMail ArchiveMailProfile { get; set; }

        public OiProfileArchive ArchiveProfile { get; set; }

        public OiProfileQuery QueryProfile { get; set; }
    }
}
