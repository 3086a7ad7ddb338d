/*
 * A cost centre (Kostenstelle) of a company, as the data layer reads and writes it.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface ICostCentre : IDmsBaseDto
    {
        string Identifier { get; set; }

        string Number { get; set; }

        string Name { get; set; }

        string Guid { get; set; }

        DateTime SysTimeStamp { get; set; }

        string SysModifyUser { get; set; }

        int SysIndexState { get; set; }

        string SysRowId { get; set; }

        ICompany Company { get; set; }
    }
}
