/*
 * An employee (Personal) of a client, as the data layer reads and writes it.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IEmployee : IDmsBaseDto
    {
        int Number { get; set; }

        string Name { get; set; }

        DateTime SysTimeStamp { get; set; }

        int SysIndexState { get; set; }

        string SysRowId { get; set; }
    }
}
