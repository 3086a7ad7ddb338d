/*
 * Restores documents from an archive's recycle bin one at a time. The IDs come either from an
 * explicit list of unique document IDs or from request data that names selected documents or a
 * whole mask result. Both public entry points open a cancellable wait dialog, build the ID list
 * and call RemoveSingleDocumentFromRecyclebin for each ID. That method loads the deleted document,
 * resets its index state and saves it. It writes any expected per-document failure as a row of
 * number and error text into the shared ReportContextContainer instead of throwing. Services are
 * resolved lazily through cached properties, and an audit entry is written only in one index-state
 * branch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Dynamic;

using Torderel.Framework.WorkItemModel;

using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DocumentActions;

using Torderel.PeldeRel.AppComponents.Workflow.Microparts;

using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DocumentActions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;

using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Data;

using Torderel.Framework.Messages;

using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

namespace Torderel.PeldeRel.AppComponents.Workflow.RestoreService
{
    /// <summary>
    /// Workitem, um das Restore der Dokumente im Papierkorb durchzuführen.
    /// </summary>
    [WorkItem(typeof(Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DocumentActions.IDmsRestoreServiceWorkItem))]

    public class DmsRestoreServiceWorkItem : Torderel.PeldeRel.AppComponents.Workflow.Microparts.DmsBaseMicropartWorkItem, Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DocumentActions.IDmsRestoreServiceWorkItem, Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts.IDmsMicropartWorkItem
    {
        #region fields
        /// <summary>
        /// Cached service references, filled on first access by the properties further down and
        /// kept for the life of this work item.
        /// </summary>
        private IDmsDocumentPersistenceService _documentPersistenceService;
        private Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog.IWaitDialogManager _waitDialogManager;
        private IDmsDocumentHelper _dmsDocumentHelper;
        private IDataQualityInfoPersistenceService _dataQualityInfoPersistenceService;
        private Torderel.PeldeRel.AppComponents.Interfaces.DocumentActions.IDmsProtocolEntryCreatorService _dmsProtocolEntryCreatorService;
        #endregion
        #region public RemoveDocumentsFromRecyclebin(IList<string> documents) : Entfernendes Dokument aus dem Papierkorb
        /// <summary>
        /// Workitem, um das Restore der Dokumente im Papierkorb durchzuführen.
        /// </summary>
        /// <param name="documents">Dokumente (UniqueDocIDs) die wiederhergestellt werden sollen</param>
        public void RemoveDocumentsFromRecyclebin(IList<string> documents, int userId, string archiveName, ref ReportContextContainer reportContextContainer)
        {
            // Captured once so the status text can show a running position against the total; with
            // 3 IDs the dialog reads "Dokument 1 von 3", then "2 von 3", then "3 von 3".
            int documentCount = documents.Count;
            //Report für Ergebnis
            reportContextContainer.AddHeaderTextsForColumns(new string[] { "Dokumentnummer", "Fehlertext" });
            // Created before the try block so the finally block closes it whether the loop
            // completes, is cancelled or throws.
            IWaitDialogInOwnThread waitingDialog = this.WaitDialogManager.CreateWaitDialogInOwnThreadIndeterminateShowSubStatusText(this, true, false, null, "Wiederherstellen der Dokumente", false);
            try
            {
                int actualCounter = 0;
                foreach (string documentId in documents)
                {
                    // Cancellation is checked only before a document starts, so a document already
                    // in progress is finished, and the remaining IDs are skipped without any
                    // report row.
                    if (this.CheckWaitingCanceled(waitingDialog))
                        break;
                    actualCounter++;
                    waitingDialog.SubStatusText = string.Format("Wiederherstellen - Dokument {0} von {1}", actualCounter, documentCount);
                    try
                    {
                        // Business, data-access and workflow exceptions are caught inside and
                        // become report rows, so only other exceptions reach the catch below and
                        // stop the whole run.
                        this.RemoveSingleDocumentFromRecyclebin(archiveName, userId, documentId, reportContextContainer);
                    }
                    catch (Exception gEx)
                    {
                        // The exception is recorded and wrapped here, and the wrapper then passes
                        // through the outer catch, which records it again and wraps it once more
                        // before it reaches the caller.
                        DmsRecorder.RecordError(DocumentActionsModule.DeleteDocumentsWorkflow, gEx);
                        throw new DmsAppComponentsWorkflowException("general error while removing documents from recyclebin", gEx);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches everything from the loop, including the wrapped per-document exception;
                // the report rows written before the failure stay in the container.
                DmsRecorder.RecordError(DocumentActionsModule.DeleteDocumentsWorkflow, ex);
                throw new DmsAppComponentsWorkflowException("general error during workflow - breaking", ex);
            }
            finally
            {
                if (waitingDialog != null)
                    waitingDialog.Close();
            }
        }
        #endregion
        #region public RemoveDocumentsFromRecyclebin(MultiIndexRequestData requestData) : Entscheidet welche Dokumente aus dem Papierkorb entfernt werden sollen und ruft für jedes Einzelne dann den Löschvorgang auf
        /// <summary>
        /// Workitem, um das Restore der Dokumente im Papierkorb durchzuführen.
        /// </summary>
        /// <param name="requestData">Request Daten.</param>
        /// <param name="archiveName">Name des Ddc.</param>
        public void RemoveDocumentsFromRecyclebin(MultiIndexRequestData requestData, int userId, string archiveName, ref ReportContextContainer reportContextContainer)
        {
            // Opened before the ID list is built, so the user already sees a status while selected
            // IDs are converted or the mask cursor is walked.
            IWaitDialogInOwnThread waitingDialog = this.WaitDialogManager.CreateWaitDialogInOwnThreadIndeterminateShowSubStatusText(this, true, false, null, "Wiederherstellen der Dokumente", false);
            try
            {
                waitingDialog.SubStatusText = "Überprüfe Dokumentinformationen für Wiederherstellung";
                //Report für Ergebnis
                reportContextContainer.AddHeaderTextsForColumns(new string[] { "Dokumentnummer", "Fehlertext" });
                // Holds the unique document IDs to process, already de-duplicated by
                // ReadSelectedDocuments or ReadAllDocuments.
                IList<string> restoreDocumentIds;
                int documentCount;
                //somit ist wohl auch der Aufruf vom Protokoll-Grid mit markierten Dokumenten möglich
                if (requestData.UseOnlySelected)
                {
                    restoreDocumentIds = this.ReadSelectedDocuments(requestData.SelectedDocuments, archiveName);
                    // The total shown in the status text comes from the request, not from the
                    // de-duplicated list; 4 selected entries with one duplicate run 3 iterations while
                    // the text says "von 4".
                    documentCount = requestData.SelectedDocumentsCount;
                }
                else
                {
                    // Without a selection, the mask's cursor is read for AllDocumentsCount entries.
                    restoreDocumentIds = this.ReadAllDocuments(requestData.Mask, requestData.AllDocumentsCount);
                    documentCount = requestData.AllDocumentsCount;
                }
                int actualCounter = 0;
                // Same loop as the list-based overload: cancellation is checked before each
                // document, per-document errors become report rows, and anything else aborts the
                // run.
                foreach (string documentId in restoreDocumentIds)
                {
                    if (this.CheckWaitingCanceled(waitingDialog))
                        break;
                    actualCounter++;
                    waitingDialog.SubStatusText = string.Format("Wiederherstellen - Dokument {0} von {1}", actualCounter, documentCount);
                    try
                    {
                        this.RemoveSingleDocumentFromRecyclebin(archiveName, userId, documentId, reportContextContainer);
                    }
                    catch (Exception tEx)
                    {
                        DmsRecorder.RecordError(DocumentActionsModule.DeleteDocumentsWorkflow, tEx);
                        throw new DmsAppComponentsWorkflowException("general error while removing documents from recyclebin", tEx);
                    }
                }
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(DocumentActionsModule.DeleteDocumentsWorkflow, ex);
                throw new DmsAppComponentsWorkflowException("general error during workflow - breaking", ex);
            }
            finally
            {
                if (waitingDialog != null)
                    waitingDialog.Close();
            }
        }
        #endregion
        #region private RemoveSingleDocumentFromRecyclebin(string archiveName, int userId, string documentId, Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DocumentActions.ReportContextContainer reportContextContainer) : Entfernt ein Einzelnes Dokument aus dem Papierkorb
        /// <summary>
        /// Entfernt ein Einzelnes Dokument aus dem Papierkorb
        /// </summary>
        /// <param name="archiveName">Name des Archivs</param>
        /// <param name="userId">Benutzer ID</param>
        /// <param name="documentId">Dokumenten ID des zu dietsem Löschenden Dokuments</param>
        private void RemoveSingleDocumentFromRecyclebin(string archiveName, int userId, string documentId, ReportContextContainer reportContextContainer)
        {
            // Stays empty until the number column is read, so a failure before that point produces
            // a report row with an empty document number.
            string documentNumber = string.Empty;
            // Declared outside the try so the finally block can close the document and persist
            // protokollEntry even after a caught failure.
            IDmsDocument restoringDocument = null;
            IDataQualityInfo protokollEntry = null;
            try
            {
                //Beim Dokument anmelden
                restoringDocument = this.DocumentPersistenceService.GetDeletedDocumentByUniqueDocId(documentId, archiveName, false);
                // A null result becomes a workflow exception, which the catch below turns into a
                // report row carrying this text.
                if (restoringDocument == null)
                    throw new DmsAppComponentsWorkflowException("Dokument ist bereits nicht mehr im Papierkorb oder nicht ladbar!");
                //Dokument ist noch vorhanden
                Torderel.PeldeRel.Shared.Interfaces.Services.IUserSchemaPersistenceService userPersisitenceService = DmsServiceProvider.GetService<Torderel.PeldeRel.Shared.Interfaces.Services.IUserSchemaPersistenceService>();
                if (userPersisitenceService == null)
                    throw new DmsAppComponentsWorkflowException("Fehler beim Datenzugriff auf Benutzerinformationen");
                // The user is needed for the long name in the revision comment; a missing user
                // service or user ends only this document with a report row, not the whole run.
                IUserSchema userSchema = userPersisitenceService.GetUser((u) => u.Identifier == userId);
                if (userSchema == null)
                    throw new DmsAppComponentsWorkflowException("Kein Benutzer mit zugehöriger ID gefunden!");
                string numberColumnName;
                // The number column is configured per archive; if the archive has no entry, every
                // report row for this document keeps an empty number.
                if (ContextInfo.UniqueNumberColumnForContext.TryGetValue(archiveName, out numberColumnName))
                {
                    documentNumber = restoringDocument.Properties.GetPropertyValue(numberColumnName);
                }
                // The index state value 65663 selects a branch that saves only metadata and
                // prepares an audit entry; every other state takes the full save with a revision
                // comment.
                if (restoringDocument.SysIndexState == 65663)
                {
                    //Abgestiegene werden nicht in den Papierkorb verschoben! (Ende)
                    IDataQualityInfo protokollEntryCheck = DmsServiceProvider.GetDto<IDataQualityInfo>();
                    // This DTO serves only as a check that entries can be created; protokollEntry
                    // is assigned further down by PrepareDataQualityInfo.
                    if (protokollEntryCheck == null)
                        throw new DmsAppComponentsWorkflowException("Protokolleintrag konnte nicht erzeugt werden.");

                    // The state is changed before PrepareDataQualityInfo receives this same
                    // document object; if that call throws, the metadata is not saved and the
                    // finally block only closes the document.
                    restoringDocument.SysIndexState = 1;//wieder indexiert
                    // Assigned only once preparation succeeds. The entry is inserted in the
                    // finally block, so it is also persisted when the save or close below fails
                    // with a caught exception.
                    protokollEntry = this.PrepareDataQualityInfo(archiveName, restoringDocument, userId);
                    // Only metadata is saved in this branch, whereas the other branch saves the
                    // whole modified document.
                    this.DocumentPersistenceService.SaveModifiedMetadataOnly(restoringDocument, archiveName);
                    this.DocumentPersistenceService.CloseModifiableDocument(restoringDocument);
                }
                else
                {
                    //Kommentar im Dokument angeben
                    restoringDocument.SysIndexState = 0;
                    // The revision comment records who restored the document, using the long name
                    // of the user looked up above.
                    restoringDocument.Properties.SetPropertyValue("SvRevComment", "Dokument aus dem Papierkorb wiederhergestellt - " + userSchema.LongName);
                    this.DocumentPersistenceService.SaveModifiedDocument(restoringDocument);
                    // Closed inside the try; the finally block closes again only if the document
                    // still reports that it is not read-only.
                    this.DocumentPersistenceService.CloseModifiableDocument(restoringDocument);
                }
            }
            catch (DmsBusinessException dbex) when (dbex.ErrorCode == 110)
            {
                // Business error code 110 gets a fixed message naming the unique document ID; the
                // exception filter passes every other code to the next catch.
                string message = "Dokument " + documentId + " ist nicht ladbar oder nicht mehr im Papierkorb";
                reportContextContainer.AddColumnTextsForRow(new string[] { documentNumber, message });
            }
            catch (DmsBusinessException dbex)
            {
                string message;
                // The exact type is compared, so only a DmsDataAccessException itself, not a
                // subclass, gets the detailed data-access message; otherwise the business
                // exception's own message is used.
                if (dbex.InnerException?.GetType() == typeof(DmsDataAccessException))
                    message = this.CreateMessageFromException(dbex.InnerException as DmsDataAccessException);
                else
                    message = dbex.Message;
                reportContextContainer.AddColumnTextsForRow(new string[] { documentNumber, message });
            }
            catch (DmsDataAccessException dafex)
            {
                // Data-access errors thrown without a business wrapper get the same detailed
                // message built from the exception's additional data and last error text.
                string message = this.CreateMessageFromException(dafex);
                reportContextContainer.AddColumnTextsForRow(new string[] { documentNumber, message });
            }
            catch (DmsAppComponentsWorkflowException awfex)
            {
                // Workflow exceptions from the checks above carry their message straight into the
                // report row.
                string message = awfex.Message;
                reportContextContainer.AddColumnTextsForRow(new string[] { documentNumber, message });
            }
            finally
            {
                if (restoringDocument != null)
                {
                    // Covers failures between loading and the explicit close calls in the try
                    // block: any loaded document not marked read-only is closed here.
                    if (!restoringDocument.ReadOnly)
                    {
                        this.DocumentPersistenceService.CloseModifiableDocument(restoringDocument);
                        restoringDocument = null;
                    }
                }
                // The entry exists only after the state-65663 branch prepared it. An exception
                // from this insert is not caught in this method and reaches the caller's loop,
                // which aborts the run.
                if (protokollEntry != null)
                {
                    this.DataQualityInfoPersistenceService.InsertDataQualityInfo(protokollEntry);
                }
            }
        }
        #endregion

        #region private ReadSelectedDocuments(string selectedDocuments, string archiveName) : Liest alle markierten Dokumente aus und konvertiert sie wenn nötig
        /// <summary>
        /// Liest alle markierten Dokumente aus und konvertiert sie wenn nötig
        /// </summary>
        /// <param name="selectedDocuments">Selektierte Dokumente als string, mit ';' getrennt</param>
        /// <param name="archiveName">Name des Ddc</param>
        /// <returns>Liste der bereinigten Dokumentensindentifier</returns>
        private IList<string> ReadSelectedDocuments(string selectedDocuments, string archiveName)
        {
            // Stays empty for a null or empty selection string, or when no document helper is
            // available, in which case the caller processes nothing.
            IList<string> documentsToBeRestored = new List<string>();
            if (!string.IsNullOrEmpty(selectedDocuments))
            {
                // Both semicolon and space separate entries and empty pieces are dropped, so "a;
                // b;;a" yields a, b, a before conversion.
                var rawDocIDsText = selectedDocuments.Split(new char[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                if(this.DmsDocumentHelper != null)
                {
                    foreach (var rawDocId in rawDocIDsText)
                    {
                        // Each frontend ID is converted for the given archive; the converted value
                        // is what GetDeletedDocumentByUniqueDocId later receives.
                        var docId = this.DmsDocumentHelper.ConvertFrontendUidToGuid(rawDocId, archiveName);
                        // Duplicates are removed after conversion, so two frontend IDs that map to
                        // the same unique ID are restored once; in the example above, a is kept
                        // once and the order a, b stays.
                        if (!documentsToBeRestored.Contains(docId))
                            documentsToBeRestored.Add(docId);
                    }
                }
            }
            return documentsToBeRestored;
        }
        #endregion
        #region private ReadAllDocuments(object nativeMaskObject, int documentCount) : Liest alle Dokumente aus der Maske, Pfad bzw. Suchbegriff aus
        /// <summary>
        /// Liest alle Dokumente aus der Maske, Pfad bzw. Suchbegriff aus
        /// </summary>
        /// <param name="nativeMaskObject">Objekt das die dokumente enthällt</param>
        /// <param name="documentCount">Anzahl der Dokumente</param>
        /// <returns>Liste der bereinigten Dokumentensindentifier</returns>
        private IList<string> ReadAllDocuments(object nativeMaskObject, int documentCount)
        {
            IList<string> documentsToBeRestored = new List<string>();
            // Any object other than an IMask yields an empty list.
            if (nativeMaskObject is IMask)
            {
                // The cursor is disposed after reading, and each document taken from it is
                // disposed inside the loop.
                using (var documentCursor = ((IMask)nativeMaskObject).Cursor)
                {
                    documentCursor.First();
                    // The cursor starts at its first entry and moves forward exactly documentCount
                    // times, so the count from the request decides how many entries are read; a
                    // count of 3 reads entries 1 to 3.
                    for (int i = 1; i <= documentCount; ++i)
                    {
                        using (var document = documentCursor.Document)
                        {
                            var uniqueDokId = document.GetProperty("UNIQUE_DOK_ID");
                            // Entries with an empty UNIQUE_DOK_ID are skipped, and repeated IDs
                            // are added once.
                            if (!string.IsNullOrEmpty(uniqueDokId) && !documentsToBeRestored.Contains(uniqueDokId))
                                documentsToBeRestored.Add(uniqueDokId);
                        }
                        documentCursor.Next();
                    }
                }
            }
            return documentsToBeRestored;
        }
        #endregion

        #region Proeprties
        /// <summary>
        /// DocumentPersistenceService, som gets the documentPersistenceService of this instance.
        /// </summary>
        private IDmsDocumentPersistenceService DocumentPersistenceService
        {
            // Resolved on first use and cached in the field; a null result from the provider is
            // requested again on the next access.
            get { return this._documentPersistenceService ?? (this._documentPersistenceService = DmsServiceProvider.GetService<IDmsDocumentPersistenceService>()); }
        }
        /// <summary>
        /// WaitDialogManager, som gets the waitDialogManager of this instance.
        /// </summary>
        private Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog.IWaitDialogManager WaitDialogManager
        {
            // Taken from this work item's Services rather than from DmsServiceProvider, then
            // cached after the first non-null result.
            get { return _waitDialogManager ?? (_waitDialogManager = this.Services.Get<Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog.IWaitDialogManager>(true)); }
        }
        /// <summary>
        /// DmsDocumentHelper, som gets the documentHelper.
        /// </summary>
        private IDmsDocumentHelper DmsDocumentHelper
        {
            // A null helper is tolerated by ReadSelectedDocuments, which then returns no IDs.
            get { return _dmsDocumentHelper ?? (_dmsDocumentHelper = DmsServiceProvider.GetService<IDmsDocumentHelper>()); }
        }
        /// <summary>
        /// DataQualityInfoPersistenceService, som gets the DataQualityInfoPersistenceService of this instance.
        /// </summary>
        private IDataQualityInfoPersistenceService DataQualityInfoPersistenceService
        {
            // Used only in the finally block of RemoveSingleDocumentFromRecyclebin to insert audit
            // entries.
            get { return this._dataQualityInfoPersistenceService ?? (this._dataQualityInfoPersistenceService = DmsServiceProvider.GetService<IDataQualityInfoPersistenceService>()); }
        }
        private Torderel.PeldeRel.AppComponents.Interfaces.DocumentActions.IDmsProtocolEntryCreatorService ProtocolEntryCreatorService
        {
            // Supplies the base audit entry that PrepareDataQualityInfo completes.
            get { return this._dmsProtocolEntryCreatorService ?? (this._dmsProtocolEntryCreatorService = this.Services.Get<Torderel.PeldeRel.AppComponents.Interfaces.DocumentActions.IDmsProtocolEntryCreatorService>(true)); }
        }
        #endregion

        #region private CreateMessageFromException(Torderel.PeldeRel.Shared.Interfaces.DmsDataAccessException dataAccessException) : Nachricht für ReportContextContainer aus dem Exception-Object erstellen. Debug-Möglichkeit :)
        /// <summary>
        /// Nachricht für ReportContextContainer aus dem Exception-Object erstellen. Debug-Möglichkeit :)
        /// </summary>
        /// <param name="dataAccessException">Exception bei einem Zugriffsversuch auf die Daten</param>
        /// <returns>Fehlermeldung für den Report</returns>
        private string CreateMessageFromException(DmsDataAccessException dataAccessException)
        {
            var service = dataAccessException.LastError;
            // Combines the exception's AdditionalData, shown as the UNIQUE_DOK_ID, with its
            // LastErrorText on a second line.
            var message = "Beim Wiederherstellen des DMS-Dokuments mit der UNIQUE_DOK_ID '" + dataAccessException.AdditionalData + "' ist ein unbekannter Fehler aufgetreten." +
                       "\nZusätzliche Fehlerinformationen: " + dataAccessException.LastErrorText;
            return message;
        }
        #endregion
        #region Check Waiting Dialog IsCanceled

        /// <summary>
        /// Returns true only for a non-null dialog whose cancellation token has been signalled;
        /// without a dialog, the loops never stop early.
        /// </summary>
        private bool CheckWaitingCanceled(IWaitDialog waitingDialog)
        {
            if (waitingDialog != null)
            {
                if (waitingDialog.CancellationToken.IsCancellationRequested)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Protokolleintrag vorbereiten
        /// <summary>
        /// The creator service builds the base entry for the document, and this method then sets
        /// the modifying user, change key RestoreDocument, archive name and state 12. The user is
        /// looked up again here, so a missing user service or user throws a workflow exception that
        /// RemoveSingleDocumentFromRecyclebin turns into a report row.
        /// </summary>
        private IDataQualityInfo PrepareDataQualityInfo(string documentContext, IDmsDocument document, int modifyUserId)
        {
            IDataQualityInfo protocolInfo = this.ProtocolEntryCreatorService.PrepareProtocolEntryForDocuments(document, documentContext);
            protocolInfo.ModifyUserId = modifyUserId;
            protocolInfo.ChangeKey = "RestoreDocument";
            protocolInfo.DdcName = documentContext;
            protocolInfo.State = 12;

            Torderel.PeldeRel.Shared.Interfaces.Services.IUserSchemaPersistenceService userPersisitenceService = DmsServiceProvider.GetService<Torderel.PeldeRel.Shared.Interfaces.Services.IUserSchemaPersistenceService>();
            if (userPersisitenceService == null)
                throw new DmsAppComponentsWorkflowException("Fehler beim Datenzugriff auf Benutzerinformationen");
            IUserSchema userSchema = userPersisitenceService.GetUser((u) => u.Identifier == modifyUserId);
            if (userSchema == null)
                throw new DmsAppComponentsWorkflowException("Kein Benutzer mit zugehöriger ID gefunden!");
            //Änderer und SysModifyUser sind immer der Benutzer der die Wiederherstellung angestoßen hat
            protocolInfo.NewValuesDictionary.Add("USER_MODIFYUSER", userSchema.LongName);
            // The long name goes under USER_MODIFYUSER and the full name under SYSMODIFYUSER, both
            // from the same user record.
            protocolInfo.NewValuesDictionary.Add("SYSMODIFYUSER", userSchema.FullName);
            return protocolInfo;
        }
        #endregion
    }
}
