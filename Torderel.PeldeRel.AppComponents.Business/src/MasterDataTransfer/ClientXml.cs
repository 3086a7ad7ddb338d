/*
 * Flattens a client and its company, branch and subject group into one flat object of strings and
 * ints that XmlSerializer can read and write. The copying constructor fills every property from an
 * IClient in one pass. The parameterless constructor leaves everything at its default, which is
 * what deserialization starts from. A null client gives the same empty object instead of an
 * exception. ToString gives a short invariant-culture label for logs.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    /// <summary>
    /// By default XmlSerializer writes each public read/write property as an element named after
    /// the property. Renaming or retyping a property therefore changes the XML this class produces
    /// and accepts.
    /// </summary>
    [XmlSerializerAssembly]
    public class ClientXml
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances when reading
        /// XML. All strings start as null and all ints as 0.
        /// </summary>
        public ClientXml()
        {
        }

        public ClientXml(IClient client)
        {
            // A null client returns early and leaves the object exactly as the parameterless
            // constructor does. Callers get an empty transfer object, not an exception.
            if (client == null)
            {
                return;
            }

            Guid = client.Guid;
            Number = client.Number;
            Name = client.Name;
            ClientGroup = client.Group;
            Street = client.Street;
            Zip = client.Zip;
            Location = client.Location;
            Email = client.Email;
            Fax = client.Fax;
            Status = client.Status;
            TaxNo = client.TaxNo;
            CompetenceMandateResponsibility = client.CompetenceMandateResponsibility;
            CompetenceAnnualAccounts = client.CompetenceAnnualAccounts;
            CompetenceAccounting = client.CompetenceAccounting;
            CompetenceWageAccounting = client.CompetenceWageAccounting;
            CompetenceTaxDeclaration = client.CompetenceTaxDeclaration;
            CompetenceTaxConsulting = client.CompetenceTaxConsulting;
            CompetenceNoticeAudit = client.CompetenceNoticeAudit;
            CompetenceAssetAccounting = client.CompetenceAssetAccounting;
            CompetenceBusinessCounselling = client.CompetenceBusinessCounselling;
            CompetenceLegalCounselling = client.CompetenceLegalCounselling;
            CompetenceNotarialTasks = client.CompetenceNotarialTasks;
            CompetenceFinancialAudit = client.CompetenceFinancialAudit;
            PartnerNo = client.PartnerNo;
            PartnerName = client.PartnerName;
            // Company, Branch and SubjectGroup are read without null checks, so the client must
            // carry all three. If one of them is null, a NullReferenceException is thrown here,
            // after the earlier properties have already been set.
            CompanyIdentifier = client.Company.Identifier;
            CompanyNumber = client.Company.Number;
            CompanyName = client.Company.Name;
            BranchIdentifier = client.Branch.Identifier;
            BranchNumber = client.Branch.Number;
            BranchName = client.Branch.Name;
            SubjectIdentiefer = client.SubjectGroup.Identifier;
            SubjectGroupNumber = client.SubjectGroup.Number;
            SubjectGroupName = client.SubjectGroup.Name;
        }

        public string Guid { get; set; }

        public string Number { get; set; }

        public string Name { get; set; }

        public string ClientGroup { get; set; }

        public string Street { get; set; }

        public string Zip { get; set; }

        public string Location { get; set; }

        public string Email { get; set; }

        public string Fax { get; set; }

        public string Status { get; set; }

        public string TaxNo { get; set; }

        public string CompetenceMandateResponsibility { get; set; }

        public string CompetenceAnnualAccounts { get; set; }

        public string CompetenceAccounting { get; set; }

        public string CompetenceWageAccounting { get; set; }

        public string CompetenceTaxDeclaration { get; set; }

        public string CompetenceTaxConsulting { get; set; }

        public string CompetenceNoticeAudit { get; set; }

        public string CompetenceAssetAccounting { get; set; }

        public string CompetenceBusinessCounselling { get; set; }

        public string CompetenceLegalCounselling { get; set; }

        public string CompetenceNotarialTasks { get; set; }

        public string CompetenceFinancialAudit { get; set; }

        /// <summary>
        /// PartnerNo and CompanyIdentifier are value types, so they can never be null. They are
        /// always written, as 0 when never set, while null string properties are left out of the
        /// XML.
        /// </summary>
        public int PartnerNo { get; set; }

        public string PartnerName { get; set; }

        public int CompanyIdentifier { get; set; }

        public string CompanyNumber { get; set; }

        public string CompanyName { get; set; }

        public string BranchIdentifier { get; set; }

        public string BranchNumber { get; set; }

        public string BranchName { get; set; }

        public string SubjectIdentiefer { get; set; }

        public string SubjectGroupNumber { get; set; }

        public string SubjectGroupName { get; set; }

        public override string ToString()
        {
            // Invariant culture keeps the label independent of the thread culture, for example
            // "ClientXml;Number=10042". GetType().Name reports the runtime type, so a derived
            // class shows its own name.
            return string.Format(CultureInfo.InvariantCulture, "{0};Number={1}", GetType().Name, Number);
        }
    }
}
