/*
 * A business partner of a company (see IBusinessPartner), as the data access reads it.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class BusinessPartner : DmsBaseField, IBusinessPartner
    {
        public string Satzart { get; set; }

        public string VariantNumber { get; set; }
    }
}
