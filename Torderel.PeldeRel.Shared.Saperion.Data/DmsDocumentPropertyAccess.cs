/*
 * Reads what the archive knows of a DMS document: its archive table (of the document, or the table
 * whose XHDOC holds the given value), whether it is a folder (a document with several files) or a
 * document, and its name (the document's, else its file name).
 */
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Data;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    [DmsService(typeof(IDmsDocumentPropertyAccess))]
    public sealed class DmsDocumentPropertyAccess : IDmsDocumentPropertyAccess
    {
        public string GetArchiveTableName(IDmsDocument document)
        {
            return ArchiveDocuments.Table(document);
        }

        public string GetArchiveTableName(string xhDoc)
        {
            var application = ArchiveDocuments.Application;
            return application.Databases.Split(';').FirstOrDefault(table =>
            {
                using (var cursor = application.SelectQuery(table, "XHDOC = '" + xhDoc.Replace("'", "''") + "'"))
                    return cursor.Count > 0;
            });
        }

        public DocumentType GetDocumentType(IDmsDocument document)
        {
            var native = ArchiveDocuments.Native(document);
            return native != null && native.NumElems > 1 ? DocumentType.Folder : DocumentType.Document;
        }

        public string GetName(IDmsDocument document)
        {
            var native = ArchiveDocuments.Native(document);
            return !string.IsNullOrEmpty(document?.Name) ? document.Name : native?.FileName;
        }
    }
}
