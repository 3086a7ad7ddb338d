/*
 * Stand-in for what a validation is asked to check (Torderel.Framework.Validation
 * .ValidationParameters): the rule set of the validated object's type, and the extenders that
 * validate besides its rules, in their context.
 */
using System.Collections.Generic;
using Torderel.Framework.Extenders;

namespace Torderel.Framework.Validation
{
    public class ValidationParameters
    {
        public ValidationParameters(string rulesetName)
            : this(rulesetName, null, null)
        {
        }

        public ValidationParameters(string rulesetName, ICollection<IExtender> extenders, IExtenderContext extenderContext)
        {
            RulesetName = rulesetName;
            Extenders = extenders ?? new List<IExtender>();
            ExtenderContext = extenderContext;
        }

        public string RulesetName { get; }

        public ICollection<IExtender> Extenders { get; }

        public IExtenderContext ExtenderContext { get; }
    }
}
