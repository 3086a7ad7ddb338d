/*
 * The state of an archive mask as the program last saw it: the field values by field name and the
 * two switches of the responsible-employee preset and the saved subject.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.Shared.Interfaces.Presentation
{
    public sealed class DmsMaskStateObject : IDmsMaskStateObject
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public string this[string fieldName]
        {
            get
            {
                string value;
                return values.TryGetValue(fieldName, out value) ? value : null;
            }
            set { values[fieldName] = value; }
        }

        public bool HasErledigerVorbelegung { get; set; }

        public bool IsTopicSaved { get; set; }

        public override string ToString()
        {
            return string.Format("mask state of {0} fields", values.Count);
        }
    }
}
