/*
 * The browsing of the master-data system for the company mask: the request to browse the business
 * partners of a company, and a partner's number by its id.
 */
using System;
using Torderel.Sdd.UI.ClientInterfaces;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Sdd
{
    public interface ISddBrowsingManager
    {
        BrowsingInfo GetBusinessPartnerBrowsingInfo(string companyNumber, BusinessPartnerTypes businessPartnerTypes);

        string GetBusinessPartnerNumberById(Guid businessPartnerId, BusinessPartnerTypes businessPartnerTypes);
    }
}
