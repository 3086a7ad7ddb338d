/*
 * Reads what the archive knows of a document beyond its index values: the archive table (DDC) it
 * lies in (by the document or by its XHDOC), whether it is a folder or a document, and its name.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Data
{
    public interface IDmsDocumentPropertyAccess
    {
        string GetArchiveTableName(IDmsDocument document);

        string GetArchiveTableName(string xhDoc);

        DocumentType GetDocumentType(IDmsDocument document);

        string GetName(IDmsDocument document);
    }
}
