/*
 * An access control list of the archive (Saperion's ACL table), as the data layer reads and writes it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IAccessList : IDmsBaseDto
    {
        string Name { get; set; }

        string Description { get; set; }
    }
}
