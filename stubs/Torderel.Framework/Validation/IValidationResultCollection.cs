/*
 * Stand-in for the host framework's collection of validation results (Torderel.Framework
 * .Validation.IValidationResultCollection).
 */
using System.Collections.Generic;

namespace Torderel.Framework.Validation
{
    public interface IValidationResultCollection : ICollection<IValidationResult>
    {
        void AddRange(IEnumerable<IValidationResult> results);
    }
}
