/*
 * A client's GUID in the master-data system and its id in the DMS.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IGuidIdMapping
    {
        string Guid { get; }

        string Id { get; }
    }
}
