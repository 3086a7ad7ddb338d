/*
 * A nominal account (Sachkonto) of a client, as the data layer reads and writes it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface ICompanyNominalAccount : IDmsBaseDto
    {
        string AccountNumber { get; set; }

        string AccountDescription { get; set; }

        string ClientNumber { get; set; }

        int SysIndexState { get; set; }
    }
}
