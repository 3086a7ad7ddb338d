/*
 * The extended side of the archive's document handler: whether someone (and who) holds a
 * document, and the recycle bin of an archive: move a document there, read a document from it,
 * save only its metadata (to restore it) and delete it for good.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services.Extensions
{
    public interface IDocumentHandlerExtended : IDocumentHandler
    {
        bool IsDocumentAccessedByAnyone(IDmsDocument document, ref string accessingUser);

        void MoveDocumentToRecycleBin(IDmsDocument document, string modifyUser);

        IDmsDocument GetDeletedDocument(string uniqueDocId, string archiveName, bool isReadonly);

        void SaveMetadataOnly(IDmsDocument document);

        bool DeleteDocument(string uniqueDocId, string archiveName, string userName);
    }
}
