/*
 * A validation extender of the company mask that checks the end date of the contracts extender; the object to check is handed to it
 * before the validation runs.
 */
using Torderel.Framework.Extenders;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    public interface IContractEndDateValidatorExtender : IExtender
    {
        object ObjectToValidate { get; set; }
    }
}
