/*
 * Moves documents into the recycle bin one at a time. The IDs come either from a given list or
 * from request data, which names either the selected documents or a mask whose cursor yields all
 * of them. For each document it first builds an audit entry (IDataQualityInfo) from the read-only
 * document. It then checks that the document loads, that the user exists and that nobody else
 * holds the document, and only then loads it modifiable and moves it. Business and data-access
 * failures on one document are written into that document's entry with State 11 and the loop goes
 * on, while a document that can no longer be reached gets a substitute entry; each entry is
 * inserted in a finally block, so it is saved even when the run stops with an exception. A wait
 * dialog running in its own thread shows progress, and its cancel request ends the loop before the
 * next document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Torderel.PeldeRel.AppComponents.Interfaces.DocumentActions;
using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DocumentActions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DocumentActions;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Extensions;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Workflow.Microparts;

namespace Torderel.PeldeRel.AppComponents.Workflow.DeleteService
{
    /// <summary>
    /// Registered as the implementation of IDmsDeleteServiceWorkItem; both public overloads run the
    /// same per-document loop and differ only in where the document IDs come from.
    /// </summary>
    [WorkItem(typeof(IDmsDeleteServiceWorkItem))]
    public class DmsDeleteServiceWorkItem : DmsBaseMicropartWorkItem, IDmsDeleteServiceWorkItem
    {
        /// <summary>
        /// Backing fields for the lazily resolved service properties further down; each stays null
        /// until first use.
        /// </summary>
        private IDmsDocumentPersistenceService _documentPersistenceService;
        private IDataQualityInfoPersistenceService _dataQualityInfoPersistenceService;
        private IWaitDialogManager _waitDialogManager;
        private IDmsDocumentHelper _dmsDocumentHelper;
        private IDmsProtocolEntryCreatorService _dmsProtocolEntryCreatorService;

        /// <summary>
        /// Processes the IDs in list order and passes each straight on as a unique document ID;
        /// duplicates are not removed here, so a repeated ID is processed twice. A failure that
        /// ends the run always leaves as DmsAppComponentsWorkflowException, while per-document
        /// business errors do not end it.
        /// </summary>
        public void MoveDocumentsToRecyclebin(IList<string> documents, int userId, string archiveName)
        {
            // Captured once for the progress text; with 3 documents the sub-status goes from
            // 'Dokument 1 von 3' to 'Dokument 3 von 3'.
            var allDocumentsCount = documents.Count;

            // Created before the try so that the outer finally can close it on every path,
            // including cancel and exceptions.
            var waitingDialog = WaitDialogManager.CreateWaitDialogInOwnThreadIndeterminateShowSubStatusText(this, true, false, null,
                "Verschieben der Dokumente in Papierkorb");

            try
            {
                int processingDocumentIndex = 0;
                foreach (var documentId in documents)
                {
                    // Vorgang abgebrochen? -> Ausführung auch abbrechen
                    if (CheckWaitingCanceled(waitingDialog))
                    {
                        // Leaves the loop before the counter moves on; documents handled so far
                        // stay in the recycle bin, their entries are already saved, and nothing is
                        // undone.
                        break;
                    }

                    // Increased before display, so the shown number is 1-based and counts the
                    // document now being processed.
                    processingDocumentIndex++;
                    waitingDialog.SubStatusText =
                        $"Verschieben in Papierkorb - Dokument {processingDocumentIndex} von {allDocumentsCount}";

                    // Declared outside the try so that the catch can replace it and the finally
                    // can insert whatever entry exists at that point.
                    IDataQualityInfo dataQualityInfo = null;
                    try
                    {
                        // Throws ArgumentNullException when the document can no longer be accessed
                        // (business error code 110) and DmsAppComponentsWorkflowException for
                        // every other failure.
                        dataQualityInfo = CreateDataQualityInfoForDocument(userId, archiveName, documentId);
                        if (dataQualityInfo != null)
                        {
                            try
                            {
                                // Business, data-access and workflow errors are handled inside and
                                // recorded on dataQualityInfo; only other exceptions reach the
                                // catch below.
                                MoveSingleDocumentToRecyclebin(archiveName, userId, documentId, dataQualityInfo);
                            }
                            catch (Exception exception)
                            {
                                DmsRecorder.RecordError(DocumentActionsModule.DeleteDocumentsWorkflow, exception);
                                // Wrapping makes the outer catch rethrow, which ends the whole
                                // run; the finally still inserts the entry because dataQualityInfo
                                // is set.
                                throw new DmsAppComponentsWorkflowException("general error while moving documents to recyclebin",
                                    exception);
                            }
                        }
                        else
                        {
                            DmsRecorder.RecordError(DocumentActionsModule.DeleteDocumentsWorkflow, "Cannot create or prepare dataqualityinfo item for protocol - breaking");
                            // Ends the run, since the catch below rethrows workflow exceptions,
                            // and the finally inserts nothing because no entry exists.
                            throw new DmsAppComponentsWorkflowException(
                                "Cannot create or prepare dataqualityinfo item for protocol - breaking");
                        }
                    }
                    catch (Exception exception)
                    {
                        // Every exception is recorded here, even one already recorded above,
                        // before deciding whether the run can continue.
                        DmsRecorder.RecordError(DocumentActionsModule.DeleteDocumentsWorkflow, exception);
                        if (exception.IsOfType<ArgumentNullException>())
                        {
                            // A document that is no longer reachable gets a substitute entry
                            // carrying the exception text; because ArgumentNullException is then
                            // swallowed, the loop moves on to the next document.
                            dataQualityInfo = PrepareDataQualityInfoDocumentMissing(archiveName, userId, documentId);
                            dataQualityInfo.Message = exception.Message;
                        }

                        if (exception.IsOfType<DmsAppComponentsWorkflowException>())
                        {
                            // Ends the run; the finally below still runs first and inserts the
                            // entry if one exists.
                            throw;
                        }

                        // Any remaining exception that left no entry also ends the run; with an
                        // entry it is swallowed and the next document follows.
                        if (dataQualityInfo == null)
                        {
                            throw new DmsAppComponentsWorkflowException(
                                "Cannot create or prepare dataqualityinfo item for protocol - breaking");
                        }
                    }
                    finally
                    {
                        // ACHTUNG: Das folgende Code-Konstrukt in einem finally-Zweig setzt voraus, dass es mehrere finally-Zweige gibt
                        // das nützt die Eigenschaft des C#-Compilers aus, dass er finaller geschützte Blöcke nacheinander abarbeitet;
                        // innerhalb des finallay-Blocks darf dann KEIN catch mehr verwendet werden, wenn der finally-Block dann noch im geschützen 
                        // Bereich eines try/finally-Blocks liegt
                        if (dataQualityInfo != null)
                        {
                            // Runs after success, after swallowed errors and before errors that
                            // end the run, so each attempt that produced an entry saves it once;
                            // an exception thrown by the insert replaces the one already in
                            // flight.
                            DataQualityInfoPersistenceService.InsertDataQualityInfo(dataQualityInfo);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Records the error again at run level; exceptions of any other type, such as one
                // from InsertDataQualityInfo, are wrapped so that callers only ever see
                // DmsAppComponentsWorkflowException.
                DmsRecorder.RecordError(DocumentActionsModule.DeleteDocumentsWorkflow, exception);
                if (exception.IsOfType<DmsAppComponentsWorkflowException>())
                {
                    throw;
                }

                throw new DmsAppComponentsWorkflowException("general error during workflow - breaking", exception);
            }
            finally
            {
                if (waitingDialog != null)
                {
                    // Closing here covers normal end, cancel and failure alike.
                    waitingDialog.Close();
                }
            }
        }

        /// <summary>
        /// Same per-document loop as the list overload, but the IDs come from the request data:
        /// selected frontend UIDs converted to GUIDs when UseOnlySelected is set, otherwise every
        /// UNIQUE_DOK_ID read through the mask cursor.
        /// </summary>
        public void MoveDocumentsToRecyclebin(MultiIndexRequestData requestData, int userId, String archiveName)
        {
            var waitingDialog = WaitDialogManager.CreateWaitDialogInOwnThreadIndeterminateShowSubStatusText(this, true, false, null,
                "Verschieben der Dokumente in Papierkorb");
            // Shown while the ID list is built; for a mask, the cursor walks over every document
            // before the first move starts.
            waitingDialog.SubStatusText = "Überprüfe Dokumentinformationen für Löschvorgang";

            IList<string> selectedDocumentGuidsList;
            int allDocumentsCount;
            try
            {
                // The displayed total comes from the request counts, not from the built list, which
                // drops empty and duplicate IDs; with 5 requested and one duplicate, the text ends at
                // 'Dokument 4 von 5'.
                if (requestData.UseOnlySelected)
                {
                    selectedDocumentGuidsList = ReadSelectedDocuments(requestData.SelectedDocuments, archiveName);
                    allDocumentsCount = requestData.SelectedDocumentsCount;
                }
                else
                {
                    // AllDocumentsCount is also the number of cursor steps, so it limits how many mask
                    // rows are read.
                    selectedDocumentGuidsList = ReadAllDocuments(requestData.Mask, requestData.AllDocumentsCount);
                    allDocumentsCount = requestData.AllDocumentsCount;
                }
            }
            catch
            {
                if (waitingDialog != null)
                {
                    waitingDialog.Close();
                }

                throw;
            }

            // From here on the steps match the list overload: cancel check, progress text, entry
            // creation, move, and insert of the entry in the finally.
            try
            {
                int processingDocumentIndex = 0;
                foreach (var documentId in selectedDocumentGuidsList)
                {
                    // Vorgang abgebrochen? -> Ausführung auch abbrechen
                    if (CheckWaitingCanceled(waitingDialog))
                    {
                        // Cancel takes effect only between documents; a document already started
                        // is finished and its entry saved.
                        break;
                    }

                    processingDocumentIndex++;
                    waitingDialog.SubStatusText =
                        $"Verschieben in Papierkorb - Dokument {processingDocumentIndex} von {allDocumentsCount}";

                    IDataQualityInfo dataQualityInfo = null;
                    try
                    {
                        dataQualityInfo = CreateDataQualityInfoForDocument(userId, archiveName, documentId);
                        if (dataQualityInfo != null)
                        {
                            try
                            {
                                // Errors handled inside mark the entry with State 11 and let the
                                // loop continue.
                                MoveSingleDocumentToRecyclebin(archiveName, userId, documentId, dataQualityInfo);
                            }
                            catch (Exception exception)
                            {
                                DmsRecorder.RecordError(DocumentActionsModule.DeleteDocumentsWorkflow, exception);
                                throw new DmsAppComponentsWorkflowException("general error while moving documents to recyclebin",
                                    exception);
                            }
                        }
                        else
                        {
                            DmsRecorder.RecordError(DocumentActionsModule.DeleteDocumentsWorkflow, "Cannot create or prepare dataqualityinfo item for protocol - breaking");
                            throw new DmsAppComponentsWorkflowException(
                                "Cannot create or prepare dataqualityinfo item for protocol - breaking");
                        }
                    }
                    catch (Exception exception)
                    {
                        DmsRecorder.RecordError(DocumentActionsModule.DeleteDocumentsWorkflow, exception);
                        if (exception.IsOfType<ArgumentNullException>())
                        {
                            // Substitute entry for an unreachable document; the loop then
                            // continues with the next ID.
                            dataQualityInfo = PrepareDataQualityInfoDocumentMissing(archiveName, userId, documentId);
                            dataQualityInfo.Message = exception.Message;
                        }

                        if (exception.IsOfType<DmsAppComponentsWorkflowException>())
                        {
                            // Ends the run after the finally below has inserted any existing
                            // entry.
                            throw;
                        }

                        if (dataQualityInfo == null)
                        {
                            throw new DmsAppComponentsWorkflowException(
                                "Cannot create or prepare dataqualityinfo item for protocol - breaking");
                        }
                    }
                    finally
                    {
                        // ACHTUNG: Das folgende Code-Konstrukt in einem finally-Zweig setzt voraus, dass es mehrere finally-Zweige gibt
                        // das nützt die Eigenschaft des C#-Compilers aus, dass er finaller geschützte Blöcke nacheinander abarbeitet;
                        // innerhalb des finallay-Blocks darf dann KEIN catch mehr verwendet werden, wenn der finally-Block dann noch im geschützen 
                        // Bereich eines try/finally-Blocks liegt
                        if (dataQualityInfo != null)
                        {
                            // Saves this document's entry on every path that produced one.
                            DataQualityInfoPersistenceService.InsertDataQualityInfo(dataQualityInfo);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                DmsRecorder.RecordError(DocumentActionsModule.DeleteDocumentsWorkflow, exception);
                if (exception.IsOfType<DmsAppComponentsWorkflowException>())
                {
                    throw;
                }

                // Wraps any other run-level exception so that callers only receive
                // DmsAppComponentsWorkflowException.
                throw new DmsAppComponentsWorkflowException("general error during workflow - breaking", exception);
            }
            finally
            {
                if (waitingDialog != null)
                {
                    // Closes the dialog after normal end, cancel or failure of the loop.
                    waitingDialog.Close();
                }
            }
        }

        /// <summary>
        /// Turns expected failures into audit data instead of exceptions: DmsBusinessException,
        /// DmsDataAccessException and DmsAppComponentsWorkflowException set dataQualityInfo.State
        /// to 11 plus a message and then return normally. Any other exception propagates to the
        /// caller, which ends the run.
        /// </summary>
        private void MoveSingleDocumentToRecyclebin(String archiveName, int userId, String documentId, IDataQualityInfo dataQualityInfo)
        {
            IDmsDocument dmsDocument = null;

            try
            {
                // The read-only load serves only the checks; a null result becomes a State 11
                // entry through the workflow catch below.
                dmsDocument = DocumentPersistenceService.GetReadonlyDocumentByUniqueDocId(documentId, archiveName);
                if (dmsDocument == null)
                {
                    throw new DmsAppComponentsWorkflowException("Dokument ist bereits im Papierkorb oder nicht ladbar!");
                }

                // A missing user service or an unknown user ID is thrown as a workflow exception
                // and therefore ends up on the entry, not at the caller.
                var userSchemaPersistenceService = DmsServiceProvider.GetService<IUserSchemaPersistenceService>();
                if (userSchemaPersistenceService == null)
                {
                    throw new DmsAppComponentsWorkflowException("Fehler beim Datenzugriff auf Benutzerinformationen");
                }

                var dmsModifyUser = userSchemaPersistenceService.GetUser(u => u.Identifier == userId);
                if (dmsModifyUser == null)
                {
                    throw new DmsAppComponentsWorkflowException("Kein Benutzer mit zugehöriger ID gefunden!");
                }

                var extendedDocumentHandler = DmsServiceProvider.GetService<IDocumentHandler>().AsExtended();
                string accessingUser = string.Empty;
                // accessingUser receives the name of whoever holds the document; that name is
                // matched against FullName to show the user's LongName in the message.
                if (extendedDocumentHandler.IsDocumentAccessedByAnyone(dmsDocument, ref accessingUser))
                {
                    var dmsAccessorUser = userSchemaPersistenceService.GetUser(u => u.FullName == accessingUser);
                    throw new DmsAppComponentsWorkflowException($"Dokument ist im Zugriff durch {dmsAccessorUser?.LongName ?? accessingUser}");
                }

                dmsDocument.Dispose();
                dmsDocument = null;

                // jetzt das Dokument 'modifizierbar' laden
                dmsDocument = DocumentPersistenceService.GetModifiableDocumentByUniqueDocId(documentId, archiveName);

                // The read-only reference was replaced just before, so the finally closes the
                // modifiable document; the user found above is passed as the modifying user.
                DocumentPersistenceService.MoveModifiableDocumentToRecycleBin(dmsDocument, dmsModifyUser, dataQualityInfo, archiveName);
            }
            catch (DmsBusinessException exception)
            {
                string dmsExceptionMessage;
                // Exact type comparison: only an inner exception whose type is exactly
                // DmsDataAccessException gets the protocol message, and derived types fall back to
                // the outer message.
                if (exception.InnerException?.GetType() == typeof(DmsDataAccessException))
                {
                    dmsExceptionMessage = CreateMessageFromException(exception.InnerException as DmsDataAccessException);
                }
                else
                {
                    dmsExceptionMessage = exception.Message;
                }

                // Fehler in der BusinessLogik -> kein "technischer, sondern fachlicher Fehler"
                dataQualityInfo.State = 11;
                // The exception ends here, so the caller's loop continues and later inserts this
                // entry.
                dataQualityInfo.Message = dmsExceptionMessage;
            }
            catch (DmsDataAccessException dmsDataAccessException)
            {
                // Direct data-access failures use the same message building as wrapped ones.
                var dmsExceptionMessage = CreateMessageFromException(dmsDataAccessException);

                // Fehler in der BusinessLogik -> kein "technischer, sondern fachlicher Fehler"
                dataQualityInfo.State = 11;
                dataQualityInfo.Message = dmsExceptionMessage;
            }
            catch (DmsAppComponentsWorkflowException appComponentsWorkflowException)
            {
                var dmsExceptionMessage = "Beim Verschieben des Dokuments in den Papierkorb ist ein Fehler aufgetreten.";
                if (!String.IsNullOrEmpty(appComponentsWorkflowException.Message))
                {
                    // Example: the message 'Kein Benutzer mit zugehöriger ID gefunden!' yields
                    // that text, then '.' and a line break, then the generic sentence; an empty
                    // message leaves only the generic sentence.
                    dmsExceptionMessage = appComponentsWorkflowException.Message + ".\n" + dmsExceptionMessage;
                }

                // Fehler in der BusinessLogik -> kein "technischer, sondern fachlicher Fehler"
                dataQualityInfo.State = 11;
                dataQualityInfo.Message = dmsExceptionMessage;
            }
            finally
            {
                // any modifiable document should be closed in any case to finish access
                // otherwise the DMS document will hang, until GarbageCollector does his work
                if (dmsDocument != null && !dmsDocument.ReadOnly)
                {
                    // Read-only instances are disposed below instead.
                    DocumentPersistenceService.CloseModifiableDocument(dmsDocument);
                }
                else if (dmsDocument != null)
                {
                    dmsDocument.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds the audit entry from the read-only document, which the using block disposes
        /// afterwards. Business error code 110 is rethrown as ArgumentNullException, which the
        /// calling loop treats as an unreachable document; every other failure, including the user
        /// checks in PrepareDataQualityInfo, becomes DmsAppComponentsWorkflowException and ends the
        /// run.
        /// </summary>
        private IDataQualityInfo CreateDataQualityInfoForDocument(int userId, String archiveName, String documentId)
        {
            IDataQualityInfo result;
            try
            {
                using (var dmsDocument =
                    DocumentPersistenceService.GetReadonlyDocumentByUniqueDocId(documentId, archiveName))
                {
                    result = PrepareDataQualityInfo(archiveName, dmsDocument, userId);
                }
            }
            catch (Exception exception)
            {
                DmsRecorder.RecordError(DocumentActionsModule.DeleteDocumentsWorkflow, exception);
                // && short-circuits, so the cast is only attempted after IsOfType reports
                // DmsBusinessException.
                if (exception.IsOfType<DmsBusinessException>() && ((DmsBusinessException) exception).ErrorCode == 110)
                {
                    throw new ArgumentNullException("Auf das Dokument " + documentId + " kann nicht mehr zugegriffen werden.", exception);
                }

                throw new DmsAppComponentsWorkflowException("Allgemeiner Fehler beim Initialisieren des Protokolleintrags", exception);
            }

            return result;
        }

        /// <summary>
        /// Turns the separated frontend UIDs into document GUIDs in input order. Example: 'a;b b;;'
        /// splits on ';' and ' ' into a, b, b, and if a and b convert to different GUIDs the result
        /// has two entries. Null or empty input, or a null DmsDocumentHelper, gives an empty list,
        /// so nothing is moved.
        /// </summary>
        private IList<string> ReadSelectedDocuments(string selectedDocuments, String archiveName)
        {
            IList<string> selectedDocumentGuidList = new List<String>();
            if (!String.IsNullOrEmpty(selectedDocuments))
            {
                var selectedDocumentGuids =
                    selectedDocuments.Split(new char[] {';', ' '}, StringSplitOptions.RemoveEmptyEntries).ToList();

                if (DmsDocumentHelper != null)
                {
                    foreach (var selectedDocumentGuid in selectedDocumentGuids)
                    {
                        var documentGuid =
                            DmsDocumentHelper.ConvertFrontendUidToGuid(selectedDocumentGuid, archiveName);
                        // The duplicate check runs after conversion, so two different UIDs that
                        // map to one GUID are moved only once.
                        if (!selectedDocumentGuidList.Contains(documentGuid))
                        {
                            selectedDocumentGuidList.Add(documentGuid);
                        }
                    }
                }
            }

            return selectedDocumentGuidList;
        }

        /// <summary>
        /// Walks the mask cursor from the first row for exactly documentCount steps and keeps
        /// non-empty UNIQUE_DOK_ID values without duplicates. Example: documentCount 3 with IDs A,
        /// empty, A gives just A. A mask object that is not an IMask, or a count of 0 or less,
        /// gives an empty list.
        /// </summary>
        private IList<string> ReadAllDocuments(Object nativeMaskObject, int documentCount)
        {
            // läd die UNIQUE_DOK_IDs aller Dokumente aus der Maske (mittels Cursor)
            IList<string> resultList = new List<String>();
            if (nativeMaskObject is IMask)
            {
                // The cursor and each row's document are disposed through using; Next is called
                // only after the row is read.
                using (var cursor = ((IMask) nativeMaskObject).Cursor)
                {
                    cursor.First();
                    for (int loop = 1; loop <= documentCount; loop++)
                    {
                        using (var document = cursor.Document)
                        {
                            var uniqueDokIdString = document.GetProperty("UNIQUE_DOK_ID");
                            if (!String.IsNullOrEmpty(uniqueDokIdString) && !resultList.Contains(uniqueDokIdString))
                            {
                                resultList.Add(uniqueDokIdString);
                            }
                        }

                        cursor.Next();
                    }
                }
            }

            return resultList;
        }

        /// <summary>
        /// Resolved on first access and cached; while the provider returns null, the ?? repeats the
        /// lookup on every access.
        /// </summary>
        private IDmsDocumentPersistenceService DocumentPersistenceService
        {
            get
            {
                return _documentPersistenceService ??
                       (_documentPersistenceService = DmsServiceProvider.GetService<IDmsDocumentPersistenceService>());
            }
        }

        private IDataQualityInfoPersistenceService DataQualityInfoPersistenceService
        {
            get
            {
                return _dataQualityInfoPersistenceService ??
                       (_dataQualityInfoPersistenceService =
                           DmsServiceProvider.GetService<IDataQualityInfoPersistenceService>());
            }
        }

        /// <summary>
        /// Resolved through Services rather than DmsServiceProvider, as ProtocolEntryCreatorService
        /// is.
        /// </summary>
        private IWaitDialogManager WaitDialogManager
        {
            get
            {
                return _waitDialogManager ??
                       (_waitDialogManager = Services.Get<IWaitDialogManager>(true));
            }
        }

        /// <summary>
        /// Same caching pattern in expression-bodied form; ReadSelectedDocuments returns an empty
        /// list when this is null.
        /// </summary>
        private IDmsDocumentHelper DmsDocumentHelper =>
            _dmsDocumentHelper ??
            (_dmsDocumentHelper = DmsServiceProvider.GetService<IDmsDocumentHelper>());

        private IDmsProtocolEntryCreatorService ProtocolEntryCreatorService
        {
            get { return _dmsProtocolEntryCreatorService ?? (_dmsProtocolEntryCreatorService = Services.Get<IDmsProtocolEntryCreatorService>()); }
        }

        /// <summary>
        /// Prefers the protocol service's text for the exception; when that is null or empty, it
        /// falls back to a fixed German sentence followed by LastErrorText.
        /// </summary>
        private string CreateMessageFromException(DmsDataAccessException dataAccessException)
        {
            var dmsExceptionMessage = ProtocolEntryCreatorService.CreateProtocolMessageByException(dataAccessException);
            if (String.IsNullOrEmpty(dmsExceptionMessage))
            {
                dmsExceptionMessage = "Beim Verschieben des Dokuments in den Papierkorb ist ein unbekannter Fehler aufgetreten. Fehlerinformationen: " + dataAccessException.LastErrorText;
            }

            return dmsExceptionMessage;
        }

        /// <summary>
        /// Starts from the protocol service's prepared entry and stamps it as a DeleteDocument
        /// change by modifyUserId. Every call here passes the archive name as documentContext,
        /// which goes both to the service and to DdcName. The modifier's LongName and FullName are
        /// added as new values; a missing user service or an unknown ID throws
        /// DmsAppComponentsWorkflowException.
        /// </summary>
        private IDataQualityInfo PrepareDataQualityInfo(String documentContext, IDmsDocument document, int modifyUserId)
        {
            var correspondingDataQualityInfo = ProtocolEntryCreatorService.PrepareProtocolEntryForDocuments(document, documentContext);
            correspondingDataQualityInfo.ModifyUserId = modifyUserId;
            correspondingDataQualityInfo.ChangeKey = "DeleteDocument";
            correspondingDataQualityInfo.DdcName = documentContext;

            // Userinformationen holen, um Modifier in das Protokoll schreiben zu koennen 
            var userSchemaPersistenceService = DmsServiceProvider.GetService<IUserSchemaPersistenceService>();
            if (userSchemaPersistenceService == null)
            {
                throw new DmsAppComponentsWorkflowException("Fehler beim Datenzugriff auf Benutzerinformationen");
            }

            var dmsModifyUser = userSchemaPersistenceService.GetUser(u => u.Identifier == modifyUserId);
            if (dmsModifyUser == null)
            {
                throw new DmsAppComponentsWorkflowException("Kein Benutzer mit zugehöriger ID gefunden!");
            }

            correspondingDataQualityInfo.NewValuesDictionary.Add("USER_MODIFYUSER", dmsModifyUser.LongName);
            correspondingDataQualityInfo.NewValuesDictionary.Add("SYSMODIFYUSER", dmsModifyUser.FullName);

            return correspondingDataQualityInfo;
        }

        /// <summary>
        /// Builds an entry from scratch for a document that could not be read: State 11, XxSysId 0,
        /// local current time, and the ID as both old and new value; the caller sets Message
        /// afterwards.
        /// </summary>
        private IDataQualityInfo PrepareDataQualityInfoDocumentMissing(String archiveName, int userId, String guid)
        {
            var dataQualityInfo = DmsServiceProvider.GetDto<IDataQualityInfo>();
            dataQualityInfo.ModifyDate = DateTime.Now;
            dataQualityInfo.ModifyUserId = userId;
            dataQualityInfo.ChangeKey = "DeleteDocument";
            dataQualityInfo.DdcName = archiveName;
            dataQualityInfo.XxSysId = 0;
            dataQualityInfo.State = 11;

            // Userinformationen holen, um Modifier in das Protokoll schreiben zu koennen 
            var userSchemaPersistenceService = DmsServiceProvider.GetService<IUserSchemaPersistenceService>();
            if (userSchemaPersistenceService == null)
            {
                throw new DmsAppComponentsWorkflowException("Fehler beim Datenzugriff auf Benutzerinformationen");
            }

            var dmsModifyUser = userSchemaPersistenceService.GetUser(u => u.Identifier == userId);
            if (dmsModifyUser == null)
            {
                throw new DmsAppComponentsWorkflowException("Kein Benutzer mit zugehöriger ID gefunden!");
            }

            Guid docGuid;
            // The key depends on the ID's form: a string that parses as a Guid goes under
            // UNIQUE_DOK_ID, and anything else, such as '12345', goes under XHDOC.
            if (Guid.TryParse(guid, out docGuid))
            {
                dataQualityInfo.NewValuesDictionary.Add("UNIQUE_DOK_ID", guid);
                dataQualityInfo.OldValuesDictionary.Add("UNIQUE_DOK_ID", guid);
            }
            else
            {
                dataQualityInfo.NewValuesDictionary.Add("XHDOC", guid);
                dataQualityInfo.OldValuesDictionary.Add("XHDOC", guid);
            }

            dataQualityInfo.NewValuesDictionary.Add("USER_MODIFYUSER", dmsModifyUser.LongName);
            dataQualityInfo.NewValuesDictionary.Add("SYSMODIFYUSER", dmsModifyUser.FullName);

            // Old modifier values are empty strings, so the entry shows only the new modifier.
            dataQualityInfo.OldValuesDictionary.Add("USER_MODIFYUSER", String.Empty);
            dataQualityInfo.OldValuesDictionary.Add("SYSMODIFYUSER", String.Empty);

            return dataQualityInfo;
        }

        /// <summary>
        /// Accepts a null dialog; a run without a dialog is never cancelled.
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
    }
}
