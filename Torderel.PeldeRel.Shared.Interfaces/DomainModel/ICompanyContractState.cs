/*
 * A contract state (Vertragsstatus), as the data layer reads and writes it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface ICompanyContractState : IDmsBaseDto
    {
        string State { get; set; }

        int SysIndexState { get; set; }
    }
}
