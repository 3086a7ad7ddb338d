/*
 * Stand-in for the host framework's validation information of a type (Torderel.Framework
 * .Validation.IValidationInformation): its rule sets by name.
 */
using System.Collections.Generic;

namespace Torderel.Framework.Validation
{
    public interface IValidationInformation
    {
        IDictionary<string, ValidationRuleset> Rulesets { get; }
    }
}
