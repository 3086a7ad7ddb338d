/*
 * A data transfer object of the DMS database: Modified tells whether a property was changed since
 * it was created, read or last written, which Save needs to decide whether to write it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IDmsBaseDto
    {
        bool Modified { get; }
    }
}
