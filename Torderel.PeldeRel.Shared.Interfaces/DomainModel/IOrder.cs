/*
 * An order (Auftrag, N_AUFTRAG) of a client, known by its year number.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IOrder : IDmsBaseDto
    {
        string YearNumber { get; }

        string Name { get; }
    }
}
