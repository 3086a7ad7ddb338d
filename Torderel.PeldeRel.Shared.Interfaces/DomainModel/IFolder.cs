/*
 * A folder (Ordner) of an area of the filing plan, as the data layer reads and writes it.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IFolder : IDmsBaseDto
    {
        int Identifier { get; set; }

        string Name { get; set; }

        string AccessControlList { get; set; }

        DateTime SysTimeStamp { get; set; }

        string SysModifyUser { get; set; }

        int SysIndexState { get; set; }

        string SysRowId { get; set; }

        IArea Area { get; set; }
    }
}
