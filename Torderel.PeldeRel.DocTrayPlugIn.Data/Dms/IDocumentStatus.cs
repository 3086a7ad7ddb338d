/*
 * A state of a document (Dokumentstatus).
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IDocumentStatus
    {
        string ID { get; }

        string Description { get; }
    }
}
