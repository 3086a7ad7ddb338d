/*
 * A priority of a document.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IPrioritaet
    {
        string ID { get; }

        string Description { get; }
    }
}
