/*
 * Turns a context container into the text that travels with a document and back.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    public interface IContextContainerSerializer
    {
        T Deserialize<T>(string serializedContextContainer) where T : class;
    }
}
