/*
 * The validation stand-in's collection of results (see IValidationResultCollection).
 */
using System.Collections.Generic;

namespace Torderel.Framework.Validation
{
    public class ValidationResultCollection : List<IValidationResult>, IValidationResultCollection
    {
        void IValidationResultCollection.AddRange(IEnumerable<IValidationResult> results)
        {
            if (results != null)
                AddRange(results);
        }
    }
}
