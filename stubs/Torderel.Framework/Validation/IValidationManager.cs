/*
 * Stand-in for the host framework's validation manager (Torderel.Framework.Validation
 * .IValidationManager): the validation information of the types by their full names, a new empty
 * collection of results, and the validation of an object against one of its type's rule sets and
 * the validating extenders passed with it.
 */
using System.Collections.Generic;

namespace Torderel.Framework.Validation
{
    public interface IValidationManager
    {
        IDictionary<string, IValidationInformation> ValidationInformation { get; }

        IValidationResultCollection CreateNewValidationResultCollection();

        IValidationResultCollection Validate(object target, ValidationParameters parameters);
    }
}
