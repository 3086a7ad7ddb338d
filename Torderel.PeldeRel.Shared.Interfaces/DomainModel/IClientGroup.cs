/*
 * A client group (Mandantengruppe), as the data layer reads and writes it.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IClientGroup : IDmsBaseDto
    {
        string Name { get; set; }

        DateTime SysTimeStamp { get; set; }

        string SysModifyUser { get; set; }

        int SysIndexState { get; set; }

        string SysRowId { get; set; }
    }
}
