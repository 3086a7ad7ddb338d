/*
 * A company (Unternehmen) of the firm with its structures, as the data layer reads and writes it.
 */
using System;
using System.Collections.Generic;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface ICompany : IDmsBaseDto
    {
        int Identifier { get; set; }

        string Number { get; set; }

        string Name { get; set; }

        string MainIndicator { get; set; }

        string Guid { get; set; }

        DateTime SysTimeStamp { get; set; }

        string SysModifyUser { get; set; }

        int SysIndexState { get; set; }

        string SysRowId { get; set; }

        IEnumerable<IBranch> Branches { get; set; }

        IEnumerable<ISubjectGroup> SubjectGroups { get; set; }

        IEnumerable<ICostCentre> CostCentres { get; set; }
    }
}
