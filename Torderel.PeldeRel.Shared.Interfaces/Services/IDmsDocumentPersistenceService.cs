/*
 * Reads documents of the archive by a key of their index row, in a document context (I_ARCHIV when
 * none is given), and closes and saves them; moves documents to the archive's recycle bin, reads
 * them from there, saves only their metadata and deletes them for good.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IDmsDocumentPersistenceService
    {
        IDmsDocument GetReadonlyDocumentByXhDoc(string xhDoc, string documentContext = null);

        IDmsDocument GetModifiableDocumentByXhDoc(string xhDoc, string documentContext = null);

        IDmsDocument GetReadonlyDocumentByUniqueDocId(string uniqueDocId, string documentContext = null);

        IDmsDocument GetModifiableDocumentByUniqueDocId(string uniqueDocId, string documentContext = null);

        void CloseModifiableDocument(IDmsDocument document);

        void SaveModifiedDocument(IDmsDocument document);

        void MoveModifiableDocumentToRecycleBin(IDmsDocument document, IUserSchema modifyUser, IDataQualityInfo dataQualityInfo, string archiveName);

        IDmsDocument GetDeletedDocumentByUniqueDocId(string uniqueDocId, string archiveName, bool isReadonly);

        void SaveModifiedMetadataOnly(IDmsDocument document, string archiveName);

        bool DeleteDocumentByUniqueDocId(string uniqueDocId, string archiveName, string userName);
    }
}
