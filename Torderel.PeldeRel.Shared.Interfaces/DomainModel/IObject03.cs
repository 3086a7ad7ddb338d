/*
 * An object of the free object list 03 (N_OBJEKT_03) of a client, as the data layer reads and writes it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IObject03 : IDmsBaseDto
    {
        string Identifier { get; set; }

        string Name { get; set; }

        int SysIndexState { get; set; }
    }
}
