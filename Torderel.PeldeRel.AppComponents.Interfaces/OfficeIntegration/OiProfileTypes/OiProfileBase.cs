/*
 * A profile of the office integration: for which application and which users and groups (names
 * separated by semicolons; none means all) it is meant, the archive table (DDC) and index mask it
 * works with, and the field mappings that fill the index values of a new DMS document. The
 * configuration also keeps whether it is active, whether the index mask is left out, its key among the profiles (SectionKey), the
 * archive client (SysClient), whether the file name is asked for, and the outcome of its last
 * check (Status) with the image its list shows for it; a copy of it is its own.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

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

        public string GroupList { get; set; }

        public bool Active { get; set; } = true;

        /// <summary>Whether the index mask is left out when the values are complete.</summary>
        public bool HideMask { get; set; }

        public string SectionKey { get; set; }

        public string SysClient { get; set; }

        public bool AskForFilename { get; set; }

        [XmlIgnore]
        public OiProfileStatus Status { get; set; }

        [XmlIgnore]
        public Image Image { get; set; }

        /// <summary>A copy of the profile of the same kind, with a list of its mappings of its own.</summary>
        public OiProfileBase CreateCopy()
        {
            var copy = (OiProfileBase)MemberwiseClone();
            copy.Mappings = new List<FieldMapping>(Mappings ?? new List<FieldMapping>());
            return copy;
        }

        public object Clone()
        {
            return CreateCopy();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
