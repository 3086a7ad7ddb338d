/*
 * Stand-in for the document properties Office keeps with a document: a list of named values. A
 * name is found in any case; a position (a number or a member of an application's built-in
 * property enumeration) counts from 1. As in Office, a missing property is an ArgumentException
 * and adding a name that is there already is one too.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core
{
    public sealed class OfficeDocumentProperties : DocumentProperties
    {
        private readonly List<OfficeDocumentProperty> properties = new List<OfficeDocumentProperty>();

        /// <summary>Properties with the given names in this order, without values (the built-in ones).</summary>
        public OfficeDocumentProperties(params string[] names)
        {
            foreach (var name in names)
                properties.Add(new OfficeDocumentProperty { Name = name });
        }

        public DocumentProperty this[object Index]
        {
            get
            {
                var name = Index as string;
                if (name != null)
                    return properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
                        ?? throw new ArgumentException("No document property " + name + ".");
                var position = Convert.ToInt32(Index);
                if (position < 1 || position > properties.Count)
                    throw new ArgumentException("No document property at " + position + ".");
                return properties[position - 1];
            }
        }

        public int Count => properties.Count;

        public DocumentProperty Add(string Name, bool LinkToContent, object Type = null, object Value = null, object LinkSource = null)
        {
            if (properties.Any(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase)))
                throw new ArgumentException("The document property " + Name + " exists already.");
            var property = new OfficeDocumentProperty { Name = Name, Value = Value };
            properties.Add(property);
            return property;
        }

        public IEnumerator GetEnumerator()
        {
            return properties.ToList().GetEnumerator();
        }
    }
}
