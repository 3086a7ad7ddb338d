/*
 * A cost unit of the accounting (Kostenträger, N_KOST2), as the data layer reads and writes it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface ICompanyCostUnit : IDmsBaseDto
    {
        string Number { get; set; }

        string LongName { get; set; }

        string ClientNumber { get; set; }

        int SysIndexState { get; set; }
    }
}
