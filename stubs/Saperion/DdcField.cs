/*
 * Stand-in for the archive client: the definition of an index field of a table (a Field element
 * of the table in the settings): its type (Text 1, Integer 2, Decimal 3, Date 4, Time 5,
 * DateTime 6, Boolean 7), length, flags and lookup table.
 */
using System;
using System.Xml.Linq;

namespace Saperion
{
    public sealed class DdcField
    {
        private static readonly string[] Types = { "Text", "Integer", "Decimal", "Date", "Time", "DateTime", "Boolean" };
        private readonly XElement element;

        internal DdcField(XElement element)
        {
            this.element = element;
        }

        public string Name => Text("Name");

        public string TypeText => string.IsNullOrEmpty(Text("Type")) ? Types[0] : Text("Type");

        public int Type => Array.FindIndex(Types, t => string.Equals(t, TypeText, StringComparison.OrdinalIgnoreCase)) + 1;

        public int Length => (int?)element.Attribute("Length") ?? 0;

        public bool isIndex => Flag("Index");

        public bool isMandatory => Flag("Mandatory");

        public bool isMultiValue => Flag("MultiValue");

        public bool isUnique => Flag("Unique");

        public bool hasLookupTable => LookupTableDef.Length > 0;

        public string LookupTableDef => Text("LookupTableDef");

        public string LookupTableField => Text("LookupTableField");

        public string LookupTableMask => Text("LookupTableMask");

        public bool LookupTablesDirect => Flag("LookupTablesDirect");

        public string MultiValueSeparators => Flag("MultiValue") ? (string)element.Attribute("MultiValueSeparators") ?? ";" : string.Empty;

        private string Text(string attribute) => (string)element.Attribute(attribute) ?? string.Empty;

        private bool Flag(string attribute) => (bool?)element.Attribute(attribute) ?? false;
    }
}
