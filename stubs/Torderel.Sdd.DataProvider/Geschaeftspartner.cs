/*
 * Stand-in for a business partner of a company in the master-data system: its Guid, the Guid of its
 * company, number, name, type (D a debtor, K a creditor) and address.
 */
using System;
using System.Xml.Linq;

namespace Torderel.Sdd.DataProvider
{
    public sealed class Geschaeftspartner
    {
        internal Geschaeftspartner(XElement record)
        {
            Guid.TryParse(MasterDataFile.Attribute(record, "Guid"), out var guid);
            Guid.TryParse((string)record.Element("Company")?.Attribute("Guid"), out var companyGuid);
            Guid = guid;
            CompanyGuid = companyGuid;
            Number = MasterDataFile.Attribute(record, "Number");
            Name = MasterDataFile.Attribute(record, "Name");
            Type = MasterDataFile.Attribute(record, "Type");
            Street = MasterDataFile.Attribute(record, "Street");
            Zip = MasterDataFile.Attribute(record, "Zip");
            Location = MasterDataFile.Attribute(record, "Location");
        }

        public Guid Guid { get; }

        public Guid CompanyGuid { get; }

        public string Number { get; }

        public string Name { get; }

        public string Type { get; }

        public string Street { get; }

        public string Zip { get; }

        public string Location { get; }
    }
}
