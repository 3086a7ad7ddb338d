/*
 * Loads, closes, saves and stores documents, with each request taking one fixed path. The eight
 * public getters differ only in key type and read-only flag, and each goes to one private loader
 * per key. That loader resolves the document context (null or empty becomes I_ARCHIV), reads one
 * matching row from that context's index table through a cached data-model access, and then passes
 * the document and the flag to the document handler. Close, save and store check their arguments,
 * and save and store also check that the document may be changed, before calling the document
 * handler. Data-model accesses are created per context on first use through the work item's
 * services and kept in a dictionary shared by every call on the instance. Each operation runs
 * inside a recorder scope, and most failures are recorded and rethrown wrapped in
 * DmsBusinessException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Interfaces.Services.Extensions;

using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;

using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

using Torderel.PeldeRel.Shared.Base.Business.OpCodes;

using System.Collections.Concurrent;

namespace Torderel.PeldeRel.Shared.Base.Business
{
    /// <summary>
    /// Exposed to the plug-in framework under the IDmsDocumentPersistenceService contract through
    /// the Service attribute.
    /// </summary>
    [Torderel.Framework.PlugInModel.Service(typeof(IDmsDocumentPersistenceService))]
    public sealed class DmsDocumentPersistenceService : IDmsDocumentPersistenceService
    {
        // ======================================= init
        public DmsDocumentPersistenceService([ServiceDependency] WorkItem workItem)
        {
            // The work item is used only in GetDocumentAccessForContext, to reach its services
            // when a data-model access for a new context is first needed.
            WorkItem = workItem;
        }
        // ---- implements IDmsDocumentPersistenceService
        public IDmsDocument GetReadonlyDocumentByXhDoc(string xhDoc, string documentContext = null)
        {
            // All eight public getters only forward the key and context unchanged and fix the
            // read-only flag: true in the Readonly variants, false in the Modifiable ones.
            return GetDocumentByXhDoc(xhDoc, documentContext, true);
        }

        public IDmsDocument GetModifiableDocumentByXhDoc(string xhDoc, string documentContext = null)
        {
            // Same path as the read-only variant; the only difference is false as the flag given
            // to DocumentHandler.GetDmsDocumentInformation.
            return GetDocumentByXhDoc(xhDoc, documentContext, false);
        }

        public IDmsDocument GetReadonlyDocumentByUniqueDocId(string uniqueDocId, string documentContext = null)
        {
            return GetDocumentByUniqueDocId(uniqueDocId, documentContext, true);
        }

        public IDmsDocument GetModifiableDocumentByUniqueDocId(string uniqueDocId, string documentContext = null)
        {
            return GetDocumentByUniqueDocId(uniqueDocId, documentContext, false);
        }

        /// <summary>
        /// The integer key has no guard, so zero or negative values go to the index query like any
        /// other value.
        /// </summary>
        public IDmsDocument GetReadonlyDocumentByXxSysId(int xxSysId, string documentContext = null)
        {
            return GetDocumentByXxSysId(xxSysId, documentContext, true);
        }

        public IDmsDocument GetModifiableDocumentByXxSysId(int xxSysId, string documentContext = null)
        {
            return GetDocumentByXxSysId(xxSysId, documentContext, false);
        }

        public IDmsDocument GetReadonlyDocumentBySysRowId(string sysRowId, string documentContext = null)
        {
            return GetDocumentBySysRowId(sysRowId, documentContext, true);
        }

        public IDmsDocument GetModifiableDocumentBySysRowId(string sysRowId, string documentContext = null)
        {
            return GetDocumentBySysRowId(sysRowId, documentContext, false);
        }

        // ---- close an existing, modified document
        public void CloseModifiableDocument(IDmsDocument document)
        {
            // --- guard parameters
            if (document == null)
            {
                // Argument checks run before the recorder scope opens, so these failures are
                // neither traced nor wrapped and reach the caller as plain argument exceptions.
                throw new ArgumentNullException("document", "specified document is <null>!");
            }
            // A document whose ReadOnly flag is set is rejected before the handler is called.
            if (document.ReadOnly)
            {
                throw new ArgumentException("document IS readonly (NOT modifiable)", "document");
            }
            // The internal view must carry a native document, so the handler is never given a
            // document without one.
            if (document.AsDmsDocumentInternal().NativeDocument == null)
            {
                throw new ArgumentException("native-document NOT present!", "document");
            }

            // Unlike save and store, closing has no try/catch, so exceptions from the handler pass
            // through with their own type once the scope is disposed.
            using (DmsRecorder.RecordScope(Reasons.SignificantUserFeedback | Reasons.SystemBug, DocumentPersistenceServiceModule.CloseModifiableDocument, document.XhDoc))
            {
                DocumentHandler.CloseDocument(document);
            }
        }

        public void SaveModifiedDocument(IDmsDocument document)
        {
            // --- guard parameters
            if (document == null)
            {
                // Only the null check sits outside the scope; every later failure is recorded and
                // wrapped.
                throw new ArgumentNullException("document", "NO document given");
            }

            // --- check document restrictions
            using (var scope = DmsRecorder.RecordScope(Reasons.Critical, DocumentPersistenceServiceModule.SaveModifiedDocument, document.XhDoc))
            {
                // Order matters: the modifiability guard runs first, then the XHDOC check, and
                // only when both pass is the handler asked to save, so a failing guard means the
                // handler never runs.
                try
                {
                    GuardModifiableDocument(document);

                    GuardUniqueDocumentIdentification(document);

                    DocumentHandler.SaveModifiedDocument(document);
                }
                catch (Exception exc)
                {
                    DmsRecorder.RecordError(DocumentPersistenceServiceModule.SaveModifiedDocument, exc);
                    // Every exception, including the DmsBusinessException thrown by the guards, is
                    // recorded and wrapped again, so callers always get a DmsBusinessException
                    // whose inner exception holds the cause.
                    throw new DmsBusinessException("error saving document", exc);
                }
            }
        }

        // ---- persist given NEW document
        public void StoreNewDocument(IDmsDocument document, string maskName, bool userEdit = true)
        {
            // --- guard parameters
            if (document == null)
            {
                throw new ArgumentNullException("document", "NO document given! (<null>)");
            }

            // Null and empty mask names both fail with ArgumentNullException before any tracing
            // starts.
            if (String.IsNullOrEmpty(maskName))
            {
                throw new ArgumentNullException("maskName", "NO mask-name specified!");
            }

            // --- check document restrictions
            using (var scope = DmsRecorder.RecordScope(Reasons.Critical, DocumentPersistenceServiceModule.StoreNewDocument))
            {
                try
                {
                    // New documents pass only the modifiability guard; unlike
                    // SaveModifiedDocument, no XHDOC check is made before the handler stores it
                    // with the mask and userEdit flag.
                    GuardModifiableDocument(document);

                    DocumentHandler.StoreNewDocument(document, maskName, userEdit);
                }
                catch (Exception exc)
                {
                    DmsRecorder.RecordError(DocumentPersistenceServiceModule.StoreNewDocument, exc);

                    // Exceptions that DmsExceptionHelper.IsSystemException flags are rethrown with
                    // throw, which keeps their type and stack trace; all others get a second
                    // record naming the mask and are wrapped.
                    if (DmsExceptionHelper.IsSystemException(exc))
                    {
                        throw;
                    }
                    else
                    {
                        // Example: maskName Invoice gives the message "error storing new document;
                        // mask = Invoice", formatted with the current culture.
                        string msg = String.Format(System.Globalization.CultureInfo.CurrentCulture, "error storing new document; mask = {0}", maskName);
                        DmsRecorder.RecordError(DocumentPersistenceServiceModule.StoreNewDocument, msg);
                        throw new DmsBusinessException(msg, exc);
                    }
                }
            }
        }

        public void StoreNewDocumentWithIndexMask(IDmsDocument document, string maskName)
        {
        }

        // ======================================= implementation
        /* private */
        private WorkItem WorkItem { get; set; }

        /// <summary>
        /// Stays null until the first handler call through DocumentHandler.
        /// </summary>
        private IDocumentHandler _documentHandler;

        // ------ lazy properties
        IDocumentHandler DocumentHandler
        {
            get
            {
                // The handler is fetched from DmsServiceProvider on first access and the stored
                // instance is returned afterwards.
                return LazyInitializer.EnsureInitialized(ref _documentHandler, () => _documentHandler = DmsServiceProvider.GetService<IDocumentHandler>());
            }
        }

        /// <summary>
        /// Cache of data-model accesses keyed by document context; entries are only added, never
        /// removed, for the lifetime of the service instance.
        /// </summary>
        private IDictionary<string, IDmsDataModelAccess<IDmsDocument>> _documentDataAccessServices;

        IDictionary<string, IDmsDataModelAccess<IDmsDocument>> DocumentDataAccessServices
        {
            get
            {
                if (_documentDataAccessServices == null)
                {
                    // A concurrent dictionary is created on first access; the outer null check
                    // only skips the EnsureInitialized call once the field is set.
                    _documentDataAccessServices = LazyInitializer.EnsureInitialized(ref _documentDataAccessServices, () => new ConcurrentDictionary<string, IDmsDataModelAccess<IDmsDocument>>());
                }
                return _documentDataAccessServices;
            }
        }

        // --------------------- methods
        private IDmsDocument GetDocumentByXhDoc(string xhDoc, string documentContext, bool isReadonly) 
        {
            // --- guard parameters
            if (String.IsNullOrEmpty(xhDoc))
            {
                // An empty key also raises ArgumentNullException; the check is outside the scope,
                // so this failure is not recorded.
                throw new ArgumentNullException("xhDoc", "XHODC is <null> or 'empty'!");
            }

            // --- check document restrictions
            using (var scope = DmsRecorder.RecordScope(Reasons.SignificantUserFeedback | Reasons.SystemBug, DocumentPersistenceServiceModule.GetDocumentByXhDoc, "{0} | readonly = {1}", xhDoc, isReadonly))
            {
                // Steps: resolve the context, read one row from its index table, then let the
                // handler complete the document with the read-only flag, noting the context and
                // success in the scope along the way.
                try
                {
                    var _documentContext = EnsureDocumentContext(documentContext);
                    scope.RecordInformation(_documentContext);

                    var document = GetDocumentFromIndexTableForContextByXhDoc(_documentContext, xhDoc);
                    scope.RecordInformation("document successfully created from index");

                    DocumentHandler.GetDmsDocumentInformation(document, isReadonly);

                    // The scope's return value tells only whether a document came back, OK or
                    // <null>.
                    scope.SetScopeReturnValue(document != null ? "OK" : "<null>");

                    return document;
                }
                catch (Exception exc)
                {
                    DmsRecorder.RecordError(DocumentPersistenceServiceModule.GetDocumentByXhDoc, exc);
                    // Any failure, including the already wrapped one from the index read, is
                    // recorded and wrapped again with the XHDOC as message, so the key is visible
                    // on the outer exception.
                    throw new DmsBusinessException(xhDoc, exc);
                }
            }
        }

        private IDmsDocument GetDocumentByUniqueDocId(string uniqueDocId, string documentContext, bool isReadonly)
        {
            // --- guard parameters
            if (String.IsNullOrEmpty(uniqueDocId))
            {
                throw new ArgumentNullException("uniqueDocId", "NO unique-doc-id given (<null>)!");
            }

            // --- check document restrictions
            using (var scope = DmsRecorder.RecordScope(Reasons.SignificantUserFeedback | Reasons.SystemBug, DocumentPersistenceServiceModule.GetDocumentByUniqueDocId, "{0} | doc-ctxt = {1}", uniqueDocId, documentContext))
            {
                try
                {
                    // Same pipeline as GetDocumentByXhDoc; only the key and the index lookup
                    // differ.
                    var _documentContext = EnsureDocumentContext(documentContext);
                    scope.RecordInformation(_documentContext);

                    var document = GetDocumentFromIndexTableForContextByUniqueDocId(_documentContext, uniqueDocId);
                    scope.RecordInformation("document successfully created from index");

                    DocumentHandler.GetDmsDocumentInformation(document, isReadonly);

                    scope.SetScopeReturnValue(document != null ? "OK" : "<null>");

                    return document;
                }
                catch (Exception exc)
                {
                    DmsRecorder.RecordError(DocumentPersistenceServiceModule.GetDocumentByUniqueDocId, exc);
                    // The unique document id becomes the message of the outer exception.
                    throw new DmsBusinessException(uniqueDocId, exc);
                }
            }
        }

        private IDmsDocument GetDocumentByXxSysId(int xxSysId, string documentContext, bool isReadonly)
        {
            // --- check document restrictions
            using (var scope = DmsRecorder.RecordScope(Reasons.SignificantUserFeedback | Reasons.SystemBug, DocumentPersistenceServiceModule.GetDocumentByXxSysId, "{0} | doc-ctxt = {1}", xxSysId, documentContext))
            {
                try
                {
                    // Same pipeline as the string-keyed loaders; there is no argument guard, so
                    // the whole method runs inside the scope.
                    string _documentContext = EnsureDocumentContext(documentContext);
                    scope.RecordInformation(_documentContext);

                    var document = GetDocumentFromIndexTableForContextByXxSysId(_documentContext, xxSysId);
                    scope.RecordInformation("document successfully created from index");

                    DocumentHandler.GetDmsDocumentInformation(document, isReadonly);

                    scope.SetScopeReturnValue(document != null ? "OK" : "<null>");

                    return document;
                }
                catch (Exception exc)
                {
                    DmsRecorder.RecordError(DocumentPersistenceServiceModule.GetDocumentByXxSysId, exc);
                    // The integer key becomes the message, formatted with the invariant culture so
                    // it reads the same, e.g. 12345, whatever the thread's culture.
                    throw new DmsBusinessException(xxSysId.ToString(System.Globalization.CultureInfo.InvariantCulture), exc);
                }
            }
        }

        private IDmsDocument GetDocumentBySysRowId(string sysRowId, string documentContext, bool isReadonly)
        {
            // --- guard parameters
            if (String.IsNullOrEmpty(sysRowId))
            {
                throw new ArgumentNullException("sysRowId", "NO sysrowid given (<null>)!");
            }

            // --- check document restrictions
            using (var scope = DmsRecorder.RecordScope(Reasons.SignificantUserFeedback | Reasons.SystemBug, DocumentPersistenceServiceModule.GetDocumentBySysRowId, "{0} | doc-ctxt = {1}", sysRowId, documentContext))
            {
                try
                {
                    // Same pipeline as GetDocumentByXhDoc, keyed by SysRowId.
                    string _documentContext = EnsureDocumentContext(documentContext);
                    scope.RecordInformation(_documentContext);

                    var document = GetDocumentFromIndexTableForContextBySysRowId(_documentContext, sysRowId);
                    scope.RecordInformation("document successfully created from index");

                    DocumentHandler.GetDmsDocumentInformation(document, isReadonly);

                    scope.SetScopeReturnValue(document != null ? "OK" : "<null>");

                    return document;
                }
                catch (Exception exc)
                {
                    DmsRecorder.RecordError(DocumentPersistenceServiceModule.GetDocumentBySysRowId, exc);
                    throw new DmsBusinessException(sysRowId, exc);
                }
            }
        }

        // --------------------- helper
        private string EnsureDocumentContext(string existingContext)
        {
            // Null and empty contexts both fall back to I_ARCHIV; any other value, including
            // whitespace, is used as given, e.g. "  " stays "  " and gets its own cache entry.
            return String.IsNullOrEmpty(existingContext) ? "I_ARCHIV" : existingContext;
        }
        private void GuardModifiableDocument(IDmsDocument document)
        {
            // --- guard parameter
            if (document == null)
            {
                throw new ArgumentNullException("document", "NO document given (<null>)");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.SignificantUserFeedback | Reasons.SystemBug, DocumentPersistenceServiceModule.GuardModifiableDocument, document.XhDoc))
            {
                // The decision comes from the internal view's IsDocumentModifiable, not from the
                // public ReadOnly flag that closing checks.
                if (!document.AsDmsDocumentInternal().IsDocumentModifiable)
                {
                    string msg = String.Format(System.Globalization.CultureInfo.CurrentCulture, "document '{0}' is *NOT* modifiable!", document.XhDoc);
                    scope.RecordInformation(msg);
                    // The message names the XHDOC and is written to the scope before the throw.
                    throw new DmsBusinessException(msg);
                }
            }
        }

        private void GuardUniqueDocumentIdentification(IDmsDocument document)
        {
            // --- guard parameters
            if (document == null)
            {
                throw new ArgumentNullException("document", "NO document given (<null>)");
            }

            // Saving needs a non-empty XHDOC; null or empty raises DmsBusinessException, which
            // SaveModifiedDocument then wraps again.
            if (String.IsNullOrEmpty(document.XhDoc))
            {
                throw new DmsBusinessException("NO valid XHDOC");
            }
        }

        // --------------------- read access
        private IDmsDocument GetDocumentFromIndexTableForContextByXhDoc(string documentContext, string xhDoc)
        {
            // --- guard parameters
            if (String.IsNullOrEmpty(documentContext))
            {
                throw new ArgumentNullException("documentContext", "NO document-context given!");
            }
            if (String.IsNullOrEmpty(xhDoc))
            {
                throw new ArgumentNullException("xhDoc", "NO XHDOC (= key) given!");
            }

            // --- guard call
            var documentAccess = GetDocumentAccessForContext(documentContext);

            // The access lookup sits before the try, so its failures pass through unwrapped, while
            // read failures are recorded and wrapped with a message naming the key column.
            try
            {
                // ReadSingle gets a filter on the key plus SysIndexState below 65000, so a row
                // whose state is 64999 qualifies and one at 65000 is skipped even when the key
                // matches.
                var document = documentAccess.ReadSingle(
                                    doc => (doc.XhDoc == xhDoc)
                                            && (doc.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst)
                                            );
                return document;
            }
            catch (Exception exc)
            {
                DmsRecorder.RecordError(DocumentPersistenceServiceModule.GetDocumentFromIndexTableForContextByXhDoc, exc);
                throw new DmsBusinessException("ReadSingle (XHDOC) failed!", exc);
            }
        }

        private IDmsDocument GetDocumentFromIndexTableForContextByUniqueDocId(string documentContext, string uniqueDocId)
        {

            // --- guard parameters
            if (String.IsNullOrEmpty(documentContext))
            {
                throw new ArgumentNullException("documentContext", "NO document-context given!");
            }
            if (String.IsNullOrEmpty(uniqueDocId))
            {
                throw new ArgumentNullException("uniqueDocId", "NO unique-doc-id (= key) given!");
            }

            // --- guard call
            var documentAccess = GetDocumentAccessForContext(documentContext);

            try
            {
                // Same filter shape as the XHDOC read, with UniqueDocId as key.
                var document = documentAccess.ReadSingle(
                                    doc => (doc.UniqueDocId == uniqueDocId)
                                            && (doc.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst)
                                           );
                return document;
            }
            catch (Exception exc)
            {
                DmsRecorder.RecordError(DocumentPersistenceServiceModule.GetDocumentFromIndexTableForContextByUniqueDocId, exc);
                throw new DmsBusinessException("ReadSingle (UNIQUE_DOK_ID) failed!", exc);
            }
        }

        private IDmsDocument GetDocumentFromIndexTableForContextByXxSysId(string documentContext, int xxSysId)
        {

            // --- guard parameters
            if (String.IsNullOrEmpty(documentContext))
            {
                throw new ArgumentNullException("documentContext", "NO document-context given!");
            }

            // --- guard call
            var documentAccess = GetDocumentAccessForContext(documentContext);

            try
            {
                // Same filter shape, with the integer XxSysId compared directly.
                return documentAccess.ReadSingle(doc => (doc.XxSysId == xxSysId) && (doc.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst));
            }
            catch (Exception exc)
            {
                DmsRecorder.RecordError(DocumentPersistenceServiceModule.GetDocumentFromIndexTableForContextByXxSysId, exc);
                throw new DmsBusinessException("ReadSingle (XXSYSID) failed!", exc);
            }
        }

        private IDmsDocument GetDocumentFromIndexTableForContextBySysRowId(string documentContext, string sysRowId)
        {

            // --- guard parameters
            if (String.IsNullOrEmpty(documentContext))
            {
                throw new ArgumentNullException("documentContext", "NO document-context given!");
            }
            if (String.IsNullOrEmpty(sysRowId))
            {
                throw new ArgumentNullException("sysRowId", "NO sysrowid (= key) given!");
            }

            // --- guard call
            var documentAccess = GetDocumentAccessForContext(documentContext);

            try
            {
                // Same filter shape, with SysRowId as key.
                var document = documentAccess.ReadSingle(
                                    doc => (doc.SysRowId == sysRowId)
                                            && (doc.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst)
                                            );
                return document;
            }
            catch (Exception exc)
            {
                DmsRecorder.RecordError(DocumentPersistenceServiceModule.GetDocumentFromIndexTableForContextBySysRowId, exc);
                throw new DmsBusinessException("ReadSingle (SYSROWID) failed!", exc);
            }
        }

        /// <summary>
        /// Returns the cached data-model access for a context, or creates one by asking the work
        /// item's IDmsDataModelAccessService for an IDmsDocument access whose single setting
        /// CtxtDocument holds the context.
        /// </summary>
        private IDmsDataModelAccess<IDmsDocument> GetDocumentAccessForContext(string documentContext)
        {
            // --- guard context
            if (String.IsNullOrEmpty(documentContext))
            {
                throw new ArgumentNullException("documentContext", "NO document-context given!");
            }

            // A miss builds a new access, a hit is served from the cache; keys compare
            // case-sensitively, so I_ARCHIV and i_archiv become two entries.
            if (!DocumentDataAccessServices.ContainsKey(documentContext))
            {
                var datamodelAccessService = WorkItem.Services.Get<IDmsDataModelAccessService>();
                var documentDataAccess = datamodelAccessService.AsDataModelAccess<IDmsDocument>(new Dictionary<string, string>() { { "CtxtDocument", documentContext } });
                // Only a non-null access is cached; a null result is recorded and raised as
                // DmsBusinessException, and the next call for that context asks the service again.
                if (documentDataAccess != null)
                {
                    DocumentDataAccessServices[documentContext] = documentDataAccess;
                    return documentDataAccess;
                }
                else
                {
                    string msg = String.Format(System.Globalization.CultureInfo.CurrentCulture, "could NOT get document-data-access for context '{0}'!", documentContext);
                    DmsRecorder.RecordError(DocumentPersistenceServiceModule.GetDocumentAccessForContext, msg);
                    throw new DmsBusinessException(msg);
                }
            }
            else
            {
                return DocumentDataAccessServices[documentContext];
            }
        }

        // ---- the archive's recycle bin, through the extended side of the document handler
        public void MoveModifiableDocumentToRecycleBin(IDmsDocument document, IUserSchema modifyUser, IDataQualityInfo dataQualityInfo, string archiveName)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document", "NO document given");
            }
            GuardModifiableDocument(document);
            try
            {
                DocumentHandler.AsExtended().MoveDocumentToRecycleBin(document, modifyUser?.FullName);
            }
            catch (Exception exc) when (!DmsExceptionHelper.IsSystemException(exc))
            {
                throw new DmsBusinessException("error moving document to the recycle bin", exc);
            }
        }

        public IDmsDocument GetDeletedDocumentByUniqueDocId(string uniqueDocId, string archiveName, bool isReadonly)
        {
            if (String.IsNullOrEmpty(uniqueDocId))
            {
                throw new ArgumentNullException("uniqueDocId", "NO unique-doc-id given (<null>)!");
            }
            // A document that is not (or no more) in the recycle bin is business error 110, the
            // code of a document that can no longer be loaded.
            return DocumentHandler.AsExtended().GetDeletedDocument(uniqueDocId, EnsureDocumentContext(archiveName), isReadonly)
                   ?? throw new DmsBusinessException(uniqueDocId, 110);
        }

        public void SaveModifiedMetadataOnly(IDmsDocument document, string archiveName)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document", "NO document given");
            }
            GuardModifiableDocument(document);
            DocumentHandler.AsExtended().SaveMetadataOnly(document);
        }

        public bool DeleteDocumentByUniqueDocId(string uniqueDocId, string archiveName, string userName)
        {
            if (String.IsNullOrEmpty(uniqueDocId))
            {
                throw new ArgumentNullException("uniqueDocId", "NO unique-doc-id given (<null>)!");
            }
            return DocumentHandler.AsExtended().DeleteDocument(uniqueDocId, EnsureDocumentContext(archiveName), userName);
        }
    }
}
