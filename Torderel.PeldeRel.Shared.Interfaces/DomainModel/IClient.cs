/*
 * A client (Mandant) of the firm, as the data layer reads and writes it.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    /// <summary>
    /// A client as a DMS data transfer object: through IDmsBaseDto its Modified flag tells Save
    /// whether any property was changed since the client was created, read or last written, so
    /// setting a property is what gets it written.
    /// </summary>
    public interface IClient : IDmsBaseDto
    {
        string Identifier { get; set; }

        string Number { get; set; }

        string Name { get; set; }

        string Group { get; set; }

        /// <summary>
        /// Held as text; IGuidIdMapping pairs a client's GUID in the master-data system with its id
        /// in the DMS.
        /// </summary>
        string Guid { get; set; }

        string Status { get; set; }

        string Street { get; set; }

        string Zip { get; set; }

        string Location { get; set; }

        string Email { get; set; }

        string Fax { get; set; }

        string TaxNo { get; set; }

        string CompetenceMandateResponsibility { get; set; }

        string CompetenceAnnualAccounts { get; set; }

        string CompetenceAccounting { get; set; }

        string CompetenceWageAccounting { get; set; }

        string CompetenceTaxDeclaration { get; set; }

        string CompetenceTaxConsulting { get; set; }

        string CompetenceNoticeAudit { get; set; }

        string CompetenceAssetAccounting { get; set; }

        string CompetenceBusinessCounselling { get; set; }

        string CompetenceLegalCounselling { get; set; }

        string CompetenceNotarialTasks { get; set; }

        string CompetenceFinancialAudit { get; set; }

        int PartnerId { get; set; }

        int PartnerNo { get; set; }

        string PartnerName { get; set; }

        DateTime SysTimeStamp { get; set; }

        string SysModifyUser { get; set; }

        /// <summary>
        /// IndexState.Indexed (1) is the value for a row whose index data the program wrote.
        /// </summary>
        int SysIndexState { get; set; }

        string SysRowId { get; set; }

        /// <summary>
        /// Company, Branch and SubjectGroup place the client in a company's structure; ICompany
        /// lists its Branches and SubjectGroups.
        /// </summary>
        ICompany Company { get; set; }

        IBranch Branch { get; set; }

        ISubjectGroup SubjectGroup { get; set; }
    }
}
