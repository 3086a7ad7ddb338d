/*
 * An article (Artikel) of a client, as the data layer reads and writes it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface ICompanyCommodity : IDmsBaseDto
    {
        int Identifier { get; set; }

        string Number { get; set; }

        string Description { get; set; }
    }
}
