/*
 * A profile for inserting a link to a DMS document: for a mail, whether the document's file is
 * attached as it is rather than as a link file.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    public class OiProfileInsert : OiProfileBase
    {
        public OiProfileInsert()
        {
        }

        public OiProfileInsert(OiApplication application) : base(application)
        {
        }

        public bool AttachAsOriginalFile { get; set; }
    }
}
