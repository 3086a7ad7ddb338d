/*
 * The accounting of a business partner found by an invoice seller's tax number or VAT id (see
 * IOcrAccountingInfo), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class OcrAccountingInfo : IOcrAccountingInfo
    {
        public string Account { get; set; }

        public string ImpersonalAccount { get; set; }

        public string CostCenter { get; set; }

        public string CostUnit { get; set; }
    }
}
