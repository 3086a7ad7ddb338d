/*
 * The browsing of the master-data system for the company mask (see ISddBrowsingManager): the request
 * to browse the business partners of a company names the company by the Guid that the DMS database
 * keeps for it (the empty Guid when it keeps none) and the partner types to list, as custom
 * parameters of the partner browsing; a partner's number is the master-data system's, null when the
 * partner there is of none of the types.
 */
using System;
using System.Linq;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Sdd.DataProvider;
using Torderel.Sdd.UI.ClientInterfaces;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Sdd
{
    [Service(typeof(ISddBrowsingManager))]
    public sealed class SddBrowsingManager : ISddBrowsingManager
    {
        private const int FirstJobState = (int)DmsSysIndexState.DmsSysIndexStateJobFirst;
        private const string UseCase = "Torderel.Sdd.Ui.ClientInterfaces.Browsing.UseCases.GeschaeftspartnerBrowsing.";

        private readonly IDmsDataModelAccessService dataModelAccess;

        [InjectionConstructor]
        public SddBrowsingManager([ServiceDependency] IDmsDataModelAccessService dataModelAccess)
        {
            this.dataModelAccess = dataModelAccess;
        }

        public BrowsingInfo GetBusinessPartnerBrowsingInfo(string companyNumber, BusinessPartnerTypes businessPartnerTypes)
        {
            IClient company = dataModelAccess.AsDataModelAccess<IClient>().Read(client => client.SysIndexState < FirstJobState).FirstOrDefault(client => client.Number == companyNumber);
            Guid companyGuid;
            Guid.TryParse(company?.Guid, out companyGuid);
            var info = new BrowsingInfo { BrowsingType = "BrowsingType://Torderel.Sdd.Ui.Browsing/Geschaeftspartner" };
            info.CustomParameters.Add(UseCase + "Firma", companyGuid.ToString());
            info.CustomParameters.Add(UseCase + "Debitoren", (businessPartnerTypes & BusinessPartnerTypes.Debitor) != 0);
            info.CustomParameters.Add(UseCase + "Kreditoren", (businessPartnerTypes & BusinessPartnerTypes.Kreditor) != 0);
            return info;
        }

        public string GetBusinessPartnerNumberById(Guid businessPartnerId, BusinessPartnerTypes businessPartnerTypes)
        {
            Geschaeftspartner partner = new BusinessPartnerDataProvider().GetBusinessPartnerByGuid(businessPartnerId);
            BusinessPartnerTypes type = BusinessPartnerTypesParser.Parse(partner?.Type);
            return partner != null && (businessPartnerTypes & type) == type ? partner.Number : null;
        }
    }
}
