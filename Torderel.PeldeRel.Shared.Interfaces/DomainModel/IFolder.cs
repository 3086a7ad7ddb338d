/*
 * A folder (Ordner) of the filing structure (N_ARP_ORDNER), linked to its area.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IFolder : IDmsBaseDto
    {
        int Identifier { get; }

        string Name { get; }

        IArea Area { get; }
    }
}
