/*
 * Keeps every document in one dictionary, and every read or write goes through the lazily created
 * DocumentsStore property and MakeKey, which upper-cases the key in the current culture and throws
 * on an empty key. Each public method opens a recorder scope that traces the key, and the scope is
 * open for the whole operation. Removal first works out the key from a fallback or from the
 * adapter's file name. It can then dispose the stored document's parts, and it drops the entry
 * last. Cloning reuses the lookup, so callers get a copy and never the stored instance.
 */
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
using Torderel.PeldeRel.Shared.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;

// Imports for DMS_RECORDER
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Reasons = Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    #region DMS-SERVICE-INFO: OI-DOCUMENTS-MANAGER
    // ----------------------------------------------
    //
    // >>> INFO: OI-documents-manager manages/stores a collection of OI-documents;
    //     inside document-dictionary, OI-document is stored with unique document-key;
    //     it can be removed, too; optionally with disposing the OI-document's resources;
    //
    // >>> INFO: For some methods it is assumed that the key of the OI-document
    //     is always identical with the full-filename of the OI-doc.
    #endregion OIOI
    [DmsService(typeof(IOiDocumentsManager))]
    public sealed class OiDocumentsManager : IOiDocumentsManager
    {
        /// <summary>
        /// Created on first use by DocumentsStore; nothing else reads this field directly, so it is
        /// never null when used.
        /// </summary>
        private IDictionary<string, OiDocument> _documentsStore;

        #region Interface member implementation IOiDocumentsManager
        // ----------------------------------------
        public void AddOiDocument(OiDocument oiDocument)
        {
            // Both null checks run before the recorder scope opens, because opening the scope
            // already reads DocumentAdapter.FullFileName.
            if (oiDocument == null)
                throw new ArgumentNullException("oiDocument", "NO OI-document given!");
            if (oiDocument.DocumentAdapter == null)
                throw new MemberAccessException("NO document-adapter given!");
            using (var codeScope = DmsRecorder.RecordScope(Reasons.TraceInformation, OpCodes.UseCaseBusinessModule.AddOiDocument, oiDocument.DocumentAdapter.FullFileName))
            {
                if (!string.IsNullOrEmpty(oiDocument.DocumentAdapter.FullFileName))
                {
                    // A duplicate key is silently ignored, and the document stored first stays.
                    // For example, after adding "c:\a.docx", adding "C:\A.DOCX" maps to the same
                    // key "C:\A.DOCX" and does nothing.
                    if (!DocumentsStore.ContainsKey(MakeKey(oiDocument.DocumentAdapter.FullFileName)))
                        DocumentsStore.Add(MakeKey(oiDocument.DocumentAdapter.FullFileName), oiDocument);
                }
                else
                {
                    // The cause is written into the trace before throwing, so the log shows why
                    // the add failed.
                    codeScope.RecordInformation("ERROR: no 'key' given -> DocumentAdapter.FullFileName");
                    throw new OiUseCaseException("Es ist ein interner technischer Fehler aufgetreten.\nDas angegebene Dokument kann nicht zur Verwaltung hinzugefügt werden.");
                }
            } // using()
        } // IOiDocumentsManager.AddOiDocument()

        /// <summary>
        /// Same checks and key rule as AddOiDocument, but an existing entry is replaced instead of
        /// kept.
        /// </summary>
        public void AddOrUpdateOiDocument(OiDocument oiDocument)
        {
            if (oiDocument == null)
                throw new ArgumentNullException("oiDocument", "NO OI-document given!");
            if (oiDocument.DocumentAdapter == null)
                throw new MemberAccessException("NO document-adapter given!");
            using (var codeScope = DmsRecorder.RecordScope(Reasons.TraceInformation, OpCodes.UseCaseBusinessModule.AddOrUpdateOiDocument, oiDocument.DocumentAdapter.FullFileName))
            {
                if (!string.IsNullOrEmpty(oiDocument.DocumentAdapter.FullFileName))
                {
                    // The replaced document is only overwritten here. Nothing disposes it, so its
                    // resources stay with whoever still holds it.
                    if (DocumentsStore.ContainsKey(MakeKey(oiDocument.DocumentAdapter.FullFileName)))
                        DocumentsStore[MakeKey(oiDocument.DocumentAdapter.FullFileName)] = oiDocument; // UPDATE OI-doc
                    else
                        DocumentsStore.Add(MakeKey(oiDocument.DocumentAdapter.FullFileName), oiDocument); // ADD OI-doc
                }
                else
                {
                    codeScope.RecordInformation("ERROR: no 'key' given -> DocumentAdapter.FullFileName");
                    throw new OiUseCaseException("Es ist ein interner technischer Fehler aufgetreten.\nDas angegebene Dokument kann nicht zur Verwaltung hinzugefügt oder aktualisiert werden.");
                }
            } // using()
        } // IOiDocumentsManager.AddOrUpdateOiDocument()

        /// <summary>
        /// The key comes from the caller, not from the adapter, so a document without a
        /// DocumentAdapter is accepted here.
        /// </summary>
        public void AddOrUpdateOiDocumentWithKey(string documentKey, OiDocument oiDocument)
        {
            if (string.IsNullOrEmpty(documentKey))
                throw new ArgumentNullException("documentKey", "NO document-key given!");
            if (oiDocument == null)
                throw new ArgumentNullException("oiDocument", "NO OI-document given!");
            using (var codeScope = DmsRecorder.RecordScope(Reasons.TraceInformation, OpCodes.UseCaseBusinessModule.AddOrUpdateOiDocumentWithKey, "IN key = " + documentKey))
            {
                string theDocKey = MakeKey(documentKey);
                // Records both the incoming and the upper-cased key, so the trace shows the case
                // folding.
                codeScope.RecordInformation("USED key = " + theDocKey);
                if (DocumentsStore.ContainsKey(theDocKey))
                    DocumentsStore[theDocKey] = oiDocument; // UPDATE OI-doc
                else
                    DocumentsStore.Add(theDocKey, oiDocument); // ADD OI-doc
            } // using()
        } // IOiDocumentsManager.AddOrUpdateOiDocumentWithKey()

        /// <summary>
        /// Neither argument is checked. A non-empty fallbackKey takes precedence over the adapter's
        /// file name.
        /// </summary>
        public void RemoveOiDocument(OiDocument oiDocument, string fallbackKey = null, bool withDispose = true)
        {
            using (var codeScope = DmsRecorder.RecordScope(Reasons.TraceInformation, OpCodes.UseCaseBusinessModule.RemoveOiDocument))
            {
                // If both sources are empty, the key is null or empty, both helpers skip their
                // work, and the call only writes trace entries.
                string documentKey = GetDocumentKey(oiDocument, fallbackKey);
                codeScope.RecordInformation("documentKey = " + documentKey);
                if (withDispose)
                {
                    // Disposal has to come before removal, because DisposeOiDocumentForKey finds
                    // the document through the store. In the reverse order, nothing would be
                    // disposed.
                    DisposeOiDocumentForKey(documentKey);
                    codeScope.RecordInformation("OI-doc disposed");
                }
                RemoveOiDocumentForKey(documentKey);
                codeScope.RecordInformation("OI-doc removed");
            } // using()
        } // IOiDocumentsManager.RemoveOiDocument()

        /// <summary>
        /// The key is upper-cased before lookup, so any casing of the same file name matches.
        /// Returns null when no entry exists.
        /// </summary>
        public OiDocument GetOiDocument(string documentKey)
        {
            OiDocument result = null;
            if (string.IsNullOrEmpty(documentKey))
                throw new ArgumentNullException("documentKey", "NO documentKey given!");
            using (var codeScope = DmsRecorder.RecordScope(Reasons.TraceInformation, OpCodes.UseCaseBusinessModule.GetOiDocument, documentKey))
            {
                if (DocumentsStore.ContainsKey(MakeKey(documentKey)))
                {
                    result = DocumentsStore[MakeKey(documentKey)];
                }
                // Only "OK" or "<null>" is traced as the return value, not the document itself.
                codeScope.SetScopeReturnValue(result == null ? "<null>" : "OK");
            } // using()
            return result;
        } // IOiDocumentsManager.GetOiDocument()

        // ----------------------------------------
        // >> To avoid side-effects extra method for each get-function:
        // ----------------------------------------
        public OiDocument CloneOiDocument(string documentKey)
        {
            OiDocument result = null;
            if (string.IsNullOrEmpty(documentKey))
                throw new ArgumentNullException("documentKey", "NO documentKey given!");
            using (var codeScope = DmsRecorder.RecordScope(Reasons.TraceInformation, OpCodes.UseCaseBusinessModule.CloneOiDocument, documentKey))
            {
                // Going through GetOiDocument keeps the lookup case-insensitive, and it opens a
                // nested trace scope inside this one.
                OiDocument orgResult = GetOiDocument(documentKey);
                codeScope.RecordInformation("OI-doc retrieved for Key " + documentKey + " = " + (orgResult != null ? "OK" : "<null>"));
                // Only the result of Clone is returned; the instance held in the store is not
                // handed to the caller.
                if (orgResult != null)
                    result = orgResult.Clone();
            } // using()
            return result;
        } // CloneOiDocument()
        #endregion IOiDocumentsManager

        #region Internal methods/properties
        // ---------------------------------
        private IDictionary<string, OiDocument> DocumentsStore
        {
            // Uses the default string comparer, so case-insensitivity comes only from keys passing
            // through MakeKey.
            get { return _documentsStore ?? (_documentsStore = new Dictionary<string, OiDocument>()); }
        } // Property DocumentsStore

        /// <summary>
        /// A non-empty fallbackKey wins. Otherwise the adapter's file name is used, and the
        /// null-conditionals turn a missing document or adapter into null.
        /// </summary>
        private string GetDocumentKey(OiDocument oiDocument, string fallbackKey)
        {
            string result = fallbackKey;
            if (string.IsNullOrEmpty(result))
                result = oiDocument?.DocumentAdapter?.FullFileName;
            return result;
        } // GetDocumentKey()

        // ---------------------------------
        private void DisposeOiDocumentForKey(string documentKey)
        {
            // The empty-key check comes first because MakeKey would throw on an empty key.
            if (!string.IsNullOrEmpty(documentKey) && DocumentsStore.ContainsKey(MakeKey(documentKey)))
            {
                var oiDocument = DocumentsStore[MakeKey(documentKey)];
                // Each of the three parts is disposed independently, and a null part is skipped.
                // The entry itself stays in the store until RemoveOiDocumentForKey runs.
                oiDocument?.DmsDocument?.Dispose();
                oiDocument?.DocumentAdapter?.Dispose();
                oiDocument?.UseCaseData?.LeafDocument?.Dispose();
            }
        } // DisposeOiDocumentForKey()

        /// <summary>
        /// Removing a key that is absent or empty does nothing and does not throw.
        /// </summary>
        private void RemoveOiDocumentForKey(string documentKey)
        {
            if (!string.IsNullOrEmpty(documentKey) && DocumentsStore.ContainsKey(MakeKey(documentKey)))
                DocumentsStore.Remove(MakeKey(documentKey));
        } // RemoveOiDocumentForKey()

        // ---------------------------------
        private string MakeKey(string fullFileName)
        {
            if (string.IsNullOrEmpty(fullFileName))
                throw new ArgumentNullException("fullFileName", "NO full-filename given!");
            // The result depends on the current culture. For example, "report.docx" becomes
            // "REPORT.DOCX", and every add, lookup and remove must go through here for keys to
            // match.
            return fullFileName.ToUpper(CultureInfo.CurrentCulture);
        } // MakeKey()
        #endregion Internal methods/properties
    } // OiDocumentsManager
} // ns.
