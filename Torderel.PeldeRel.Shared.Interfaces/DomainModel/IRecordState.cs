/*
 * A record state (Belegstatus), as the data layer reads and writes it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IRecordState : IDmsBaseDto
    {
        int Identifier { get; set; }

        string Name { get; set; }

        int SysIndexState { get; set; }
    }
}
