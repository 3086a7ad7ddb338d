/*
 * An order (Auftrag) of a client, as the data layer reads and writes it.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    /// <summary>
    /// Besides its own columns, an order refers to its client, company, branch, subject group and
    /// cost centre as the domain-model interfaces themselves rather than as keys. ICostCentre in
    /// turn carries its own Company. Modified, inherited from IDmsBaseDto, is what Save reads to
    /// decide whether to write it.
    /// </summary>
    public interface IOrder : IDmsBaseDto
    {
        string YearNumber { get; set; }

        string Name { get; set; }

        string StateOfSettlement { get; set; }

        string StateOfOrder { get; set; }

        /// <summary>
        /// Nullable, unlike SysTimeStamp, because an order can have no creation date; check
        /// HasValue before using it.
        /// </summary>
        DateTime? CreationDate { get; set; }

        string TypeGroup { get; set; }

        string TypeGroupName { get; set; }

        string Type { get; set; }

        string TypeName { get; set; }

        string ResponsibleEmployee { get; set; }

        string AssessmentYear { get; set; }

        string FiscalYear { get; set; }

        string PartnerNumber { get; set; }

        string PartnerName { get; set; }

        string Guid { get; set; }

        DateTime SysTimeStamp { get; set; }

        string SysModifyUser { get; set; }

        int SysIndexState { get; set; }

        string SysRowId { get; set; }

        IClient Client { get; set; }

        ICompany Company { get; set; }

        IBranch Branch { get; set; }

        ISubjectGroup SubjectGroup { get; set; }

        ICostCentre CostCentre { get; set; }
    }
}
