/*
 * A type of business partner (see IBusinessPartnerType), as the data access reads it.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class BusinessPartnerType : IBusinessPartnerType
    {
        public string ID { get; set; }

        public string Description { get; set; }
    }
}
