/*
 * A cost centre of the accounting (Kostenstelle, N_KOST1), as the data layer reads and writes it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface ICompanyCostCentre : IDmsBaseDto
    {
        string Number { get; set; }

        string LongName { get; set; }

        string ClientNumber { get; set; }

        int SysIndexState { get; set; }
    }
}
