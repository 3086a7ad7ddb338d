/*
 * The index properties of a document, found by name in any case: whether one exists, its text,
 * and setting its value, which marks it changed. Setting a property the document does not have is
 * an error; reading one gives null.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public sealed class DmsDocumentProperties : Collection<DmsDocumentProperty>
    {
        /// <summary>The property of the name; null when the document has none.</summary>
        public DmsDocumentProperty this[string name] => Find(name);

        public bool Exists(string name)
        {
            return Find(name) != null;
        }

        public string GetPropertyValue(string name)
        {
            return Find(name)?.StringValue;
        }

        public void SetPropertyValue(string name, string value)
        {
            IDmsDocumentPropertyModifiable property = Find(name) ?? throw new ArgumentException("The document has no property " + name + ".", nameof(name));
            property.DatastoreValueProperty = value;
            property.StringValueProperty = value;
            property.ModifiedProperty = true;
        }

        private DmsDocumentProperty Find(string name)
        {
            return this.FirstOrDefault(property => string.Equals(property.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
