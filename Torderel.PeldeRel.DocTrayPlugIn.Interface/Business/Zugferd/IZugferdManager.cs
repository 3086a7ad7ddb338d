/*
 * Reads the results of the e-invoice recognition: the number of the company (Mandant) that the
 * invoice's buyer is.
 */
using Torderel.ZUGFeRD.Interface.BusinessObjects;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Zugferd
{
    public interface IZugferdManager
    {
        string FindCompany(OperationResult result, string selectedCompany);
    }
}
