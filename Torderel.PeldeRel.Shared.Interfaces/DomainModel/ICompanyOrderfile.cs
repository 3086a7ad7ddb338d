/*
 * An order file (Auftragsakte) of a client, as the data layer reads and writes it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface ICompanyOrderfile : IDmsBaseDto
    {
        string Number { get; set; }

        string Description { get; set; }

        string ClientNumber { get; set; }

        int SysIndexState { get; set; }
    }
}
