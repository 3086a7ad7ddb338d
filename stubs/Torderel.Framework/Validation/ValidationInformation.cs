/*
 * The validation rules of one type, as a plug-in ships them: an embedded resource whose name ends
 * with ".Validation.xml", <Validation Type="full type name"><Ruleset Name="..."><Rule Property=".."
 * MessageId=".." Severity="Error" /></Ruleset></Validation>.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Torderel.Framework.Validation
{
    [XmlRoot("Validation")]
    public class ValidationInformation : IValidationInformation
    {
        [XmlAttribute]
        public string Type { get; set; }

        [XmlElement("Ruleset")]
        public List<ValidationRuleset> RulesetList { get; set; } = new List<ValidationRuleset>();

        [XmlIgnore]
        public IDictionary<string, ValidationRuleset> Rulesets => RulesetList.ToDictionary(ruleset => ruleset.Name);
    }
}
