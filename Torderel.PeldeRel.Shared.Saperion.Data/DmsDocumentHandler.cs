/*
 * Handles DMS documents in the archive through the archive client: reads a document by its XHDOC
 * (the archive document's hex UID) with its index values, locks and unlocks it (answering who else
 * holds it), saves its changed index values, stores a new document through an index mask (the
 * user edits the mask, or the values are taken as they are) or directly, closes it, gives the
 * sub-document at a position (counted from 1) of a document and exports a sub-document's file.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    [DmsService(typeof(IDocumentHandler))]
    public sealed class DmsDocumentHandler : IDocumentHandler
    {
        public void GetDmsDocumentInformation(IDmsDocument document, bool isReadonly, bool isLeafDocument = false)
        {
            if (document == null)
                throw new ArgumentNullException(nameof(document));
            if (string.IsNullOrEmpty(document.XhDoc))
                throw new ArgumentException("The document has no XHDOC.", nameof(document));
            var native = ArchiveDocuments.Application.CreateDoc();
            native.Load(document.XhDoc);
            var internalDocument = document.AsDmsDocumentInternal();
            internalDocument.NativeDocument = native;
            internalDocument.ReadOnly = isReadonly;
            ArchiveDocuments.ReadProperties(document, native);
            ArchiveDocuments.ReadKeys(document, native);
            if (isLeafDocument)
                document.LeafUid = native.RevisionUid;
        }

        /// <summary>Empty when the document is locked for the current user; else the user who holds it.</summary>
        public string LockDocument(IDmsDocument document)
        {
            return Require(document).TryLock() ?? string.Empty;
        }

        public string UnlockDocument(IDmsDocument document)
        {
            var native = Require(document);
            native.Unlock();
            return native.CheckedBy() ?? string.Empty;
        }

        public void SaveModifiedDocument(IDmsDocument document)
        {
            var native = Require(document);
            ArchiveDocuments.WriteProperties(document, native, true);
            if (!native.SaveChanges())
                throw new DmsDataAccessException(native.LastErrorMsg);
        }

        public void StoreNewDocument(IDmsDocument document, string maskName, bool userEdit)
        {
            var native = Require(document);
            ArchiveDocuments.WriteProperties(document, native, false);
            var stored = string.IsNullOrEmpty(maskName) ? native.Store() : native.TryIndex(maskName, userEdit);
            if (!stored)
                throw new DmsDataAccessException("The document was not archived: " + native.LastErrorMsg);
            ArchiveDocuments.ReadProperties(document, native);
            ArchiveDocuments.ReadKeys(document, native);
        }

        public void CloseDocument(IDmsDocument document)
        {
            var internalDocument = document?.AsDmsDocumentInternal();
            (internalDocument?.NativeDocument as IDisposable)?.Dispose();
            if (internalDocument != null)
                internalDocument.NativeDocument = null;
        }

        public IDmsDocument GetSubDocumentByLeafPosition(IDmsDocument document, int leafPosition)
        {
            var sub = Require(document).SubDocument(leafPosition - 1);
            return sub == null ? null : ArchiveDocuments.Wrap(sub, true);
        }

        public void ExportSubDocument(IDmsDocument document, string fullFileName)
        {
            Require(document).SaveAs(0, fullFileName);
        }

        private static IDocument Require(IDmsDocument document)
        {
            if (document == null)
                throw new ArgumentNullException(nameof(document));
            return ArchiveDocuments.Native(document) ?? throw new ArgumentException("The document has no archive document.", nameof(document));
        }
    }
}
