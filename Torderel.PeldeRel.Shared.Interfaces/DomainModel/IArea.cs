/*
 * An area (Bereich) of the filing structure (N_ARP_BEREICH): the top level above folders and
 * registers.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IArea : IDmsBaseDto
    {
        int Identifier { get; }

        string Description { get; }
    }
}
