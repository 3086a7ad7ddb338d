/*
 * Stand-in for the archive client: the definition of a mask, the XML file <name>.QBE in the folder
 * of mask definitions that the settings name (Folders/@Masks). Its root element names the table
 * (attribute Datenbank) and the title (Titel); every NewFeld child is a control, with its name in
 * fName and its kind in fTyp (Eingabe, the default: an input field; Steuerelement: a button or
 * other control; Outliner; Tabelleneingabe: a table input). A UFeldDefault element after a field
 * holds the preset of that field, which is kept in the definition only.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Saperion
{
    internal sealed class MaskDefinition
    {
        private static readonly string[] Kinds = { "Eingabe", "Steuerelement", "Outliner", "Tabelleneingabe" };

        private MaskDefinition(string file)
        {
            File = file;
            Xml = XDocument.Load(file);
            Name = Path.GetFileNameWithoutExtension(file);
            Database = (string)Xml.Root.Attribute("Datenbank") ?? string.Empty;
            Title = (string)Xml.Root.Attribute("Titel") ?? Name;
            Fields = Xml.Root.Elements().Where(e => e.Name.LocalName == "NewFeld").Select(e => Tuple.Create(
                Child(e, "fName"), Math.Max(1, Array.IndexOf(Kinds, Child(e, "fTyp") ?? "Eingabe") + 1))).ToList();
        }

        public string File { get; }

        public XDocument Xml { get; }

        public string Name { get; }

        public string Database { get; }

        public string Title { get; }

        /// <summary>The controls: name and kind (1 input field, 2 control, 3 outliner, 4 table input).</summary>
        public IList<Tuple<string, int>> Fields { get; }

        public static IEnumerable<MaskDefinition> All()
        {
            return Directory.GetFiles(Settings.Folder("Masks"), "*.QBE").OrderBy(f => f, StringComparer.Ordinal).Select(f => new MaskDefinition(f));
        }

        /// <summary>The definition of the mask with this name in any case, or with this file name; null when there is none.</summary>
        public static MaskDefinition Find(string name)
        {
            name = Path.GetFileNameWithoutExtension(name ?? string.Empty);
            return All().FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        private static string Child(XElement element, string name)
        {
            return element.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
        }
    }
}
