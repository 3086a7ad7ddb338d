/*
 * The accounting of a business partner found by the tax number or VAT id of an invoice's seller:
 * the partner's account number and the impersonal account, cost centre and cost unit last booked
 * for it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IOcrAccountingInfo
    {
        string Account { get; }

        string ImpersonalAccount { get; }

        string CostCenter { get; }

        string CostUnit { get; }
    }
}
