/*
 * An addressor or recipient (Absender/Empfänger) of post, as the data layer reads and writes it.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IAddressorRecipient : IDmsBaseDto
    {
        int Number { get; set; }

        string Name { get; set; }

        DateTime SysTimeStamp { get; set; }

        string SysModifyUser { get; set; }

        int SysIndexState { get; set; }

        string SysRowId { get; set; }
    }
}
