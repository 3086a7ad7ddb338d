/*
 * Stand-in for the archive client: the base of its users, groups, roles, profiles, access control
 * lists and their members. Each is an element of the settings; its properties are the element's
 * attributes, lists of names are kept separated by ";", and Save writes the settings file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Saperion
{
    public abstract class Entry
    {
        internal Entry(XElement element)
        {
            Element = element;
        }

        internal XElement Element { get; }

        public void Save()
        {
            Settings.Save();
        }

        protected string Get(string attribute)
        {
            return (string)Element.Attribute(attribute) ?? string.Empty;
        }

        protected void Set(string attribute, object value)
        {
            Element.SetAttributeValue(attribute, value);
        }

        internal static List<string> Names(string list)
        {
            return (list ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).ToList();
        }

        /// <summary>Adds the name to the ";" list of the attribute or removes it from there.</summary>
        protected void Change(string attribute, string name, bool add)
        {
            var names = Names(Get(attribute));
            names.RemoveAll(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (add)
                names.Add(name);
            Set(attribute, string.Join(";", names));
        }

        internal static bool Contains(string list, string name)
        {
            return Names(list).Contains(name, StringComparer.OrdinalIgnoreCase);
        }
    }
}
