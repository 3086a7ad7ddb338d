/*
 * Flattens a case file into a serializable transfer object. It takes the reference parts from
 * CaseFileReference, the clerk, partner and unit values from the case file itself, and summary
 * values from its order, client, branch and company. Two strings, FileReference and ProjectNumber,
 * are normalized so blank values become null, while every other value is copied unchanged. Several
 * numeric values are nullable ints, so an absent number stays distinct from 0. A null case file
 * leaves every property at its default.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    [XmlSerializerAssembly]
    public class CaseFileXml
    {
        public CaseFileXml()
        {
        }

        /// <summary>
        /// A null case file returns early. Any non-null case file must carry CaseFileReference,
        /// Order, Client, Branch and Company, because all five are read below without null checks.
        /// </summary>
        public CaseFileXml(ICaseFile caseFile)
        {
            if (caseFile == null)
            {
                return;
            }

            // If CaseFileReference is null, this first access throws before anything has been
            // copied. A null Order, Client, Branch or Company throws further down, after part of
            // the object has already been filled.
            Number = caseFile.CaseFileReference.Number;
            // An empty or whitespace-only reference such as "   " becomes null, so XmlSerializer
            // leaves the element out instead of writing a blank one. A non-blank reference such as
            // " A1 " is kept as is, surrounding spaces included.
            FileReference = !string.IsNullOrWhiteSpace(caseFile.CaseFileReference.Reference) ? caseFile.CaseFileReference.Reference : null;
            GerAzNumberReference = caseFile.CaseFileReference.NumberReference;
            RegisterNumber = caseFile.CaseFileReference.RegisterNumber;
            Rubrum = caseFile.CaseFileReference.Rubrum;
            CurrentNumber = caseFile.CaseFileReference.CurrentNumber;
            Year = caseFile.CaseFileReference.Year;
            Location = caseFile.CaseFileReference.Location;
            CompanyLocation = caseFile.CaseFileReference.CompanyLocation;
            // Same normalization as FileReference: a blank project number becomes null, and any
            // other value is copied untrimmed.
            ProjectNumber = !string.IsNullOrWhiteSpace(caseFile.ProjectNumber) ? caseFile.ProjectNumber : null;
            AccountingClerkGuid = caseFile.AccountingClerkGuid;
            AccountingClerkName = caseFile.AccountingClerkName;
            AccountingClerkNumber = caseFile.AccountingClerkNumber;
            PartnerGuid = caseFile.PartnerGuid;
            Partner = caseFile.Partner;
            PartnerNumber = caseFile.PartnerNumber;
            CastOff = caseFile.CastOff;
            Guid = caseFile.Guid;
            UnitNumber = caseFile.UnitNumber;
            UnitName = caseFile.UnitName;
            OrderYearNumber = caseFile.Order.YearNumber;
            OrderName = caseFile.Order.Name;
            ClientIdentifier = caseFile.Client.Identifier;
            ClientNumber = caseFile.Client.Number;
            ClientName = caseFile.Client.Name;
            BranchGuid = caseFile.Branch.Guid;
            BranchIdentifier = caseFile.Branch.Identifier;
            BranchName = caseFile.Branch.Name;
            BranchNumber = caseFile.Branch.Number;
            CompanyGuid = caseFile.Company.Guid;
            CompanyIdentifier = caseFile.Company.Identifier;
            CompanyNumber = caseFile.Company.Number;
            CompanyName = caseFile.Company.Name;
        }

        public string GerAzNumberReference { get; set; }

        public string RegisterNumber { get; set; }

        public string Number { get; set; }

        public string FileReference { get; set; }

        public string Rubrum { get; set; }

        public int? CurrentNumber { get; set; }

        public int? Year { get; set; }

        public int? Location { get; set; }

        public int? CompanyLocation { get; set; }

        public string ProjectNumber { get; set; }

        public string AccountingClerkGuid { get; set; }

        public string AccountingClerkName { get; set; }

        public int? AccountingClerkNumber { get; set; }

        public string PartnerGuid { get; set; }

        public string Partner { get; set; }

        public int? PartnerNumber { get; set; }

        public string CastOff { get; set; }

        public string Guid { get; set; }

        public string UnitNumber { get; set; }

        public string UnitName { get; set; }

        public string OrderYearNumber { get; set; }

        public string OrderName { get; set; }

        public string ClientIdentifier { get; set; }

        public string ClientNumber { get; set; }

        public string ClientName { get; set; }

        public string BranchGuid { get; set; }

        public string BranchIdentifier { get; set; }

        public string BranchNumber { get; set; }

        public string BranchName { get; set; }

        public string CompanyGuid { get; set; }

        /// <summary>
        /// CompanyIdentifier is a plain int while the other identifiers here are strings or
        /// nullable ints. It is always written and reads 0 for an object built from a null case
        /// file.
        /// </summary>
        public int CompanyIdentifier { get; set; }

        public string CompanyNumber { get; set; }

        public string CompanyName { get; set; }

        public override string ToString()
        {
            // Uses the case-file reference number, for example "CaseFileXml;Number=..." in
            // invariant culture.
            return string.Format(CultureInfo.InvariantCulture, "{0};Number={1}", GetType().Name, Number);
        }
    }
}
