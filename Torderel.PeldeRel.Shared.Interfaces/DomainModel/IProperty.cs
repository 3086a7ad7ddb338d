/*
 * A key/value setting of the DMS (u_dms_eigenschaften), as the data layer reads and writes it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IProperty : IDmsBaseDto
    {
        string Name { get; set; }

        string Value { get; set; }
    }
}
