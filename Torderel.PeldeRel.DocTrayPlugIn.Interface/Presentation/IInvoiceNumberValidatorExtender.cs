/*
 * A validation extender of the company mask that checks the invoice number of the accounting extender (e.g. not filed twice); the object to check is handed to it
 * before the validation runs.
 */
using Torderel.Framework.Extenders;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    public interface IInvoiceNumberValidatorExtender : IExtender
    {
        object ObjectToValidate { get; set; }
    }
}
