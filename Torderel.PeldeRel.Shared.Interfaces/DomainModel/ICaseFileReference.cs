/*
 * A court file reference (Gerichtsaktenzeichen) of a case file, as the data layer reads and writes it.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface ICaseFileReference : IDmsBaseDto
    {
        string Number { get; set; }

        string NumberReference { get; set; }

        string Reference { get; set; }

        string Rubrum { get; set; }

        string RegisterNumber { get; set; }

        int? CurrentNumber { get; set; }

        int? Year { get; set; }

        int? Location { get; set; }

        int? CompanyLocation { get; set; }

        DateTime SysTimeStamp { get; set; }

        string SysModifyUser { get; set; }

        int SysIndexState { get; set; }

        string SysRowId { get; set; }
    }
}
