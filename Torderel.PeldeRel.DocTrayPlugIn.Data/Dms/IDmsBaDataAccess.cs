/*
 * The accounting data of the company mask read from the DMS database: the business partner of a
 * company that a seller's tax number or VAT id names.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IDmsBaDataAccess
    {
        IOcrAccountingInfo ReadAccountForTaxInformation(string taxNumber, string vatId, string companyNumber);
    }
}
