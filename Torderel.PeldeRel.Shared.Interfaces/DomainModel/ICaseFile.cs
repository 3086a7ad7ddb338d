/*
 * A law case file (Akte), as the data layer reads and writes it.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    /// <summary>
    /// Holds a case file as settable properties. The accounting clerk and the partner each appear
    /// three ways: by name, by a nullable number that may be absent, and by Guid. It carries the
    /// same four Sys columns as IArea and IBranch, and holds its reference, order, client, branch
    /// and company as objects.
    /// </summary>
    public interface ICaseFile : IDmsBaseDto
    {
        string ProjectNumber { get; set; }

        string AccountingClerkName { get; set; }

        int? AccountingClerkNumber { get; set; }

        string AccountingClerkGuid { get; set; }

        string Partner { get; set; }

        int? PartnerNumber { get; set; }

        string PartnerGuid { get; set; }

        string UnitName { get; set; }

        string UnitNumber { get; set; }

        string CastOff { get; set; }

        string Guid { get; set; }

        DateTime SysTimeStamp { get; set; }

        string SysModifyUser { get; set; }

        int SysIndexState { get; set; }

        string SysRowId { get; set; }

        ICaseFileReference CaseFileReference { get; set; }

        IOrder Order { get; set; }

        IClient Client { get; set; }

        IBranch Branch { get; set; }

        ICompany Company { get; set; }
    }
}
