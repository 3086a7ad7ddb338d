/*
 * The business partners of the DMS: one of a company by its number.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms
{
    public interface IBusinessPartnerManager
    {
        IBusinessPartner GetBusinessPartner(string companyNumber, string businessPartnerNumber);
    }
}
