/*
 * Handles documents in the archive: fills a document from the archive, locks, unlocks, saves,
 * stores and closes it, and reaches its sub-documents. The archive connection implements it.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IDocumentHandler
    {
        void GetDmsDocumentInformation(IDmsDocument document, bool isReadonly, bool isLeafDocument = false);

        string LockDocument(IDmsDocument document);

        string UnlockDocument(IDmsDocument document);

        void SaveModifiedDocument(IDmsDocument document);

        void StoreNewDocument(IDmsDocument document, string maskName, bool userEdit);

        void CloseDocument(IDmsDocument document);

        IDmsDocument GetSubDocumentByLeafPosition(IDmsDocument document, int leafPosition);

        void ExportSubDocument(IDmsDocument document, string fullFileName);
    }
}
