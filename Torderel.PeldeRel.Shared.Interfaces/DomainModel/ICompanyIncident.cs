/*
 * An incident (Vorgang) of a client, as the data layer reads and writes it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface ICompanyIncident : IDmsBaseDto
    {
        string Number { get; set; }

        string Description { get; set; }

        string ClientNumber { get; set; }

        int SysIndexState { get; set; }
    }
}
