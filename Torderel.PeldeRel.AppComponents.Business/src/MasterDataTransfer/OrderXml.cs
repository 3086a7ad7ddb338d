/*
 * Flattens an order into a serializable transfer object. It copies the order's own values plus the
 * identifiers, numbers and names of its branch, subject group, cost centre and company into
 * top-level properties. Only the identifier and number of the client are taken. Construction
 * follows the same pattern as the other transfer objects: a parameterless constructor for
 * XmlSerializer, a copying constructor, and a null order that leaves every property at its
 * default.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    [XmlSerializerAssembly]
    public class OrderXml
    {
        public OrderXml()
        {
        }

        /// <summary>
        /// Copies in a single pass. There is no validation or conversion, so whatever strings the
        /// order holds, including null or blank ones, are passed through unchanged.
        /// </summary>
        public OrderXml(IOrder order)
        {
            // A null order gives the same empty object as the parameterless constructor.
            if (order == null)
            {
                return;
            }

            StateOfSettlement = order.StateOfSettlement;
            StateOfOrder = order.StateOfOrder;
            YearNumber = order.YearNumber;
            CreationDate = order.CreationDate;
            TypeGroup = order.TypeGroup;
            Name = order.Name;
            ResponsibleEmployee = order.ResponsibleEmployee;
            AssessmentYear = order.AssessmentYear;
            FiscalYear = order.FiscalYear;
            TypeGroupName = order.TypeGroupName;
            Type = order.Type;
            TypeName = order.TypeName;
            PartnerName = order.PartnerName;
            PartnerNumber = order.PartnerNumber;
            Guid = order.Guid;
            // Client, Branch, SubjectGroup, CostCentre and Company are read without null checks,
            // so all five must be present on the order. A missing one throws here, with the scalar
            // values above already copied.
            ClientIdentifier = order.Client.Identifier;
            ClientNumber = order.Client.Number;
            BranchIdentifier = order.Branch.Identifier;
            BranchNumber = order.Branch.Number;
            BranchName = order.Branch.Name;
            SubjectIdentiefer = order.SubjectGroup.Identifier;
            SubjectGroupNumber = order.SubjectGroup.Number;
            SubjectGroupName = order.SubjectGroup.Name;
            CostCentreIdentifier = order.CostCentre.Identifier;
            CostCentreNumber = order.CostCentre.Number;
            CostCentreName = order.CostCentre.Name;
            CompanyIdentifier = order.Company.Identifier;
            CompanyNumber = order.Company.Number;
            CompanyName = order.Company.Name;
        }

        public string StateOfSettlement { get; set; }

        public string StateOfOrder { get; set; }

        public string YearNumber { get; set; }

        /// <summary>
        /// Erstellungsdatum
        /// </summary>
        public DateTime? CreationDate { get; set; }

        public string TypeGroup { get; set; }

        /// <summary>
        /// Bezeichnung/Name/Rubrum/Objekt/Anzeigename
        /// </summary>
        public string Name { get; set; }

        public string ResponsibleEmployee { get; set; }

        public string AssessmentYear { get; set; }

        public string FiscalYear { get; set; }

        public string TypeGroupName { get; set; }

        public string Type { get; set; }

        public string TypeName { get; set; }

        public string PartnerName { get; set; }

        public string PartnerNumber { get; set; }

        public string Guid { get; set; }

        public string ClientIdentifier { get; set; }

        public string ClientNumber { get; set; }

        public string BranchIdentifier { get; set; }

        public string BranchNumber { get; set; }

        public string BranchName { get; set; }

        public string SubjectIdentiefer { get; set; }

        public string SubjectGroupNumber { get; set; }

        public string SubjectGroupName { get; set; }

        public string CostCentreIdentifier { get; set; }

        public string CostCentreNumber { get; set; }

        public string CostCentreName { get; set; }

        /// <summary>
        /// CompanyIdentifier is the only int here besides the nullable CreationDate. It reads 0
        /// when the object was built from a null order.
        /// </summary>
        public int CompanyIdentifier { get; set; }

        public string CompanyNumber { get; set; }

        public string CompanyName { get; set; }

        public override string ToString()
        {
            // The label says "Number" but takes its value from YearNumber, since an order carries
            // no separate number property here.
            return string.Format(CultureInfo.InvariantCulture, "{0};Number={1}", GetType().Name, YearNumber);
        }
    }
}
