/*
 * The business partners of the DMS (see IBusinessPartnerManager): a partner of a company by its
 * number, looked for among the company's partners of every partner type; null when the company has
 * none of that number.
 */
using System.Linq;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms
{
    [Service(typeof(IBusinessPartnerManager))]
    public sealed class BusinessPartnerManager : IBusinessPartnerManager
    {
        private readonly IDmsDataAccess dmsDataAccess;

        [InjectionConstructor]
        public BusinessPartnerManager([ServiceDependency] IDmsDataAccess dmsDataAccess)
        {
            this.dmsDataAccess = dmsDataAccess;
        }

        public IBusinessPartner GetBusinessPartner(string companyNumber, string businessPartnerNumber)
        {
            return dmsDataAccess.ReadBusinessPartnerTypes().Where(type => !string.IsNullOrEmpty(type.ID))
                                .SelectMany(type => dmsDataAccess.ReadBusinessPartner(companyNumber, type.ID))
                                .OfType<IBusinessPartner>()
                                .FirstOrDefault(partner => partner.Number == businessPartnerNumber);
        }
    }
}
