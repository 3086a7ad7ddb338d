/*
 * Stand-in for the master-data system's business partners (Geschäftspartner) of its companies: the
 * BusinessPartner records of the master-data file (Guid, Number, Name, Type: D a debtor, K a
 * creditor; Street, Zip, Location), each naming its company by the Guid of its child Company.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Torderel.Sdd.DataProvider
{
    public sealed class BusinessPartnerDataProvider
    {
        /// <summary>The partners of the company whose type is one of the types, in the file's order.</summary>
        public IList<Geschaeftspartner> GetBusinessPartners(Guid companyGuid, params string[] types)
        {
            return Partners(record => types.Contains(MasterDataFile.Attribute(record, "Type")) && record.Element("Company") is XElement company &&
                                      ClientDataProvider.HasGuid(company, companyGuid));
        }

        public Geschaeftspartner GetBusinessPartnerByGuid(Guid guid)
        {
            return Partners(record => ClientDataProvider.HasGuid(record, guid)).FirstOrDefault();
        }

        private static List<Geschaeftspartner> Partners(Func<XElement, bool> match)
        {
            return MasterDataFile.Records("BusinessPartner").Where(match).Select(record => new Geschaeftspartner(record)).ToList();
        }
    }
}
