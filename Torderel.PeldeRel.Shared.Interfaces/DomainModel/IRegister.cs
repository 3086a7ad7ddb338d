/*
 * A register of the filing structure (N_ARP_REGISTER), linked to its folder.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IRegister : IDmsBaseDto
    {
        int Identifier { get; }

        string Name { get; }

        IFolder Folder { get; }
    }
}
