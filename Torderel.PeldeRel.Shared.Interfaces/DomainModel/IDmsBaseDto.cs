/*
 * The base of the domain model's DTOs: the types that the data model access reads and writes.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IDmsBaseDto
    {
    }
}
