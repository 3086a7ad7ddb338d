/*
 * A profile for opening DMS documents in an Office application: the archive table and query mask
 * the user searches the document with.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    public class OiProfileQuery : OiProfileBase
    {
        public OiProfileQuery()
        {
        }

        public OiProfileQuery(OiApplication application) : base(application)
        {
        }
    }
}
