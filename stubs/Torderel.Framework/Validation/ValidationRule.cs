/*
 * A rule of the validation stand-in's rule sets: a property of the validated object that must not
 * be empty (null, an empty or blank text, an empty list), with the message to give and its
 * severity.
 */
using System.Collections;
using System.Xml.Serialization;

namespace Torderel.Framework.Validation
{
    public class ValidationRule
    {
        [XmlAttribute]
        public string Property { get; set; }

        [XmlAttribute]
        public string MessageId { get; set; } = "Validation.Required";

        [XmlAttribute]
        public string Severity { get; set; } = "Error";

        /// <summary>Whether the value is given.</summary>
        public bool Check(object value)
        {
            if (value == null)
                return false;
            if (value is string)
                return !string.IsNullOrWhiteSpace((string)value);
            if (value is ICollection)
                return ((ICollection)value).Count > 0;
            return true;
        }
    }
}
