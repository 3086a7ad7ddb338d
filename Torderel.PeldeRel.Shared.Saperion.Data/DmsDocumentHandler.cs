/*
 * Handles DMS documents in the archive through the archive client: reads a document by its XHDOC
 * (the archive document's hex UID) with its index values and index state, locks and unlocks it
 * (answering who else holds it), saves its changed index values and index state, stores a new
 * document through an index mask (the user edits the mask, or the values are taken as they are) or
 * directly, closes it, gives the sub-document at a position (counted from 1) of a document and
 * exports a sub-document's file. Its extended side is the archive's recycle bin: a document moved
 * there keeps its values and files with an index state of 65000 and above (RecycleBinIndexState
 * here) and is not found by the DMS; it is read from there by its UNIQUE_DOK_ID, restored by
 * saving it with another state, or deleted for good. Whether someone holds a document is its lock.
 */
using System;
using System.Globalization;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Extensions;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    [DmsService(typeof(IDocumentHandler))]
    public sealed class DmsDocumentHandler : IDocumentHandlerExtended
    {
        /// <summary>The index state of a document moved to the recycle bin.</summary>
        private const int RecycleBinIndexState = 65535;

        /// <summary>Documents of this index state and above are in the recycle bin.</summary>
        private const int DeletedIndexState = 65000;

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
            native.SetProperty(ArchiveDocuments.IndexStateField, document.SysIndexState.ToString(CultureInfo.InvariantCulture));
            if (!native.SaveChanges())
                throw Failure(native);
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
            {
                internalDocument.NativeDocument = null;
                internalDocument.ReadOnly = true;
            }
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

        /// <summary>True when someone holds the document (its lock); accessingUser is then who.</summary>
        public bool IsDocumentAccessedByAnyone(IDmsDocument document, ref string accessingUser)
        {
            accessingUser = Require(document).CheckedBy() ?? string.Empty;
            return accessingUser.Length > 0;
        }

        public void MoveDocumentToRecycleBin(IDmsDocument document, string modifyUser)
        {
            var native = Require(document);
            if (document.SysIndexState >= DeletedIndexState)
                throw new DmsDataAccessException("The document is in the recycle bin already.") { AdditionalData = document.XhDoc };
            native.SetProperty(ArchiveDocuments.IndexStateField, RecycleBinIndexState.ToString(CultureInfo.InvariantCulture));
            native.SetProperty("SvRevComment", "Dokument in den Papierkorb verschoben - " + modifyUser);
            if (!native.SaveChanges())
                throw Failure(native);
            document.SysIndexState = RecycleBinIndexState;
        }

        /// <summary>The document of the recycle bin with this UNIQUE_DOK_ID; null when the bin holds none.</summary>
        public IDmsDocument GetDeletedDocument(string uniqueDocId, string archiveName, bool isReadonly)
        {
            var native = FindDeleted(uniqueDocId, archiveName);
            return native == null ? null : ArchiveDocuments.Wrap(native, isReadonly);
        }

        /// <summary>Saves the changed index values and the index state without the document's files.</summary>
        public void SaveMetadataOnly(IDmsDocument document)
        {
            var native = Require(document);
            ArchiveDocuments.WriteProperties(document, native, true);
            native.SetProperty(ArchiveDocuments.IndexStateField, document.SysIndexState.ToString(CultureInfo.InvariantCulture));
            if (!native.SaveChanges(true))
                throw Failure(native);
        }

        /// <summary>
        /// Deletes the document of the recycle bin for good, as the user logged in to the archive;
        /// false when the bin holds no document with this UNIQUE_DOK_ID.
        /// </summary>
        public bool DeleteDocument(string uniqueDocId, string archiveName, string userName)
        {
            using (var native = FindDeleted(uniqueDocId, archiveName))
            {
                if (native == null)
                    return false;
                if (!native.Delete())
                    throw Failure(native);
                return true;
            }
        }

        private static IDocument FindDeleted(string uniqueDocId, string archiveName)
        {
            var condition = "UNIQUE_DOK_ID = '" + uniqueDocId.Replace("'", "''") + "' AND " + ArchiveDocuments.IndexStateField + " >= " + DeletedIndexState.ToString(CultureInfo.InvariantCulture);
            using (var cursor = ArchiveDocuments.Application.SelectQuery(archiveName, condition))
                return cursor.Count > 0 && cursor.First() ? cursor.Document : null;
        }

        private static DmsDataAccessException Failure(IDocument native)
        {
            return new DmsDataAccessException(native.LastErrorMsg) { LastError = native.LastError, LastErrorText = native.LastErrorMsg };
        }

        private static IDocument Require(IDmsDocument document)
        {
            if (document == null)
                throw new ArgumentNullException(nameof(document));
            return ArchiveDocuments.Native(document) ?? throw new ArgumentException("The document has no archive document.", nameof(document));
        }
    }
}
