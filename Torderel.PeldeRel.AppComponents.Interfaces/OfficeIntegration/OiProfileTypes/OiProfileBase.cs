/*
 * A profile of the office integration: for which application and which users (names separated by
 * semicolons; none means all) it is meant, the archive table (DDC) and index mask it works with,
 * and the field mappings that fill the index values of a new DMS document.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    public class OiProfileBase
    {
        public OiProfileBase()
        {
        }

        public OiProfileBase(OiApplication application)
        {
            Application = application;
        }

        public string Name { get; set; }

        public OiApplication Application { get; set; }

        public string UserList { get; set; }

        public string Ddc { get; set; }

        public string Mask { get; set; }

        public IReadOnlyCollection<FieldMapping> Mappings { get; set; } = new List<FieldMapping>();

        public override string ToString()
        {
            return Name;
        }
    }
}
