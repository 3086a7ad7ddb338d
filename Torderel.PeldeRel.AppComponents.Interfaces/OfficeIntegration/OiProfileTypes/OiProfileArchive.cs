/*
 * A profile for archiving an Office document: besides the base settings, the comment a new
 * revision gets by default and whether the revision dialog is left out.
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
    }
}
