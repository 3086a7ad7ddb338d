/*
 * The side of a document that the data layer and the archive connection set: whether it is
 * read-only (and so may not be changed), whether its index row wins over the archive's data,
 * whether it is a link, and the archive's own document object.
 */
namespace Torderel.PeldeRel.Shared.Base.PrivateInterfaces
{
    public interface IDmsDocumentInternal
    {
        bool ReadOnly { get; set; }

        bool IsDocumentModifiable { get; }

        bool IndexTableDataWins { get; set; }

        bool IsLink { get; set; }

        object NativeDocument { get; set; }
    }
}
