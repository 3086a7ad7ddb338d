/*
 * A named rule set of a type in the validation stand-in's rules (see ValidationRule).
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torderel.Framework.Validation
{
    public class ValidationRuleset
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlElement("Rule")]
        public List<ValidationRule> Rules { get; set; } = new List<ValidationRule>();
    }
}
