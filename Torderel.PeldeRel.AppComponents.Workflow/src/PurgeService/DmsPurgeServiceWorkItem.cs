/*
 * Permanently deletes documents from the recycle bin one at a time and writes one data quality
 * protocol entry per document through the data quality persistence service. Both
 * PurgeDocumentsFromRecyclebin overloads run the same loop: check the wait dialog for
 * cancellation, build the entry from the deleted document (or a replacement entry when it cannot
 * be loaded), delete the document, then insert the entry in a finally block. One overload takes
 * explicit document IDs. The other first builds the ID list from the request, either from the
 * selected frontend IDs or by walking the mask cursor. Services are resolved lazily through
 * private properties and cached in the fields.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using System.Collections.Generic;

namespace Torderel.PeldeRel.AppComponents.Workflow.PurgeService
{

    using System;
    using System.Linq;
    using Torderel.PeldeRel.AppComponents.Interfaces.DocumentActions;
    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
    using Torderel.PeldeRel.AppComponents.MicrokernelApi;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.DocumentActions;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DocumentActions;
    using Torderel.PeldeRel.AppComponents.Workflow.Microparts;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Interfaces.Services;
    using Torderel.PeldeRel.Shared.Saperion;
    using Torderel.PeldeRel.Shared.Saperion.Data;
    using Torderel.Framework.WorkItemModel;
    

    [WorkItem(typeof(IDmsPurgeServiceWorkItem))]
    public class DmsPurgeServiceWorkItem : DmsBaseMicropartWorkItem, IDmsPurgeServiceWorkItem
    {
        /// <summary>
        /// Backing fields for the lazily resolved properties near the end of the class. They are
        /// null until first use and stay null, so the lookup is retried, while the provider returns
        /// null.
        /// </summary>
        private IDmsDocumentPersistenceService _documentPersistenceService;
        private IDataQualityInfoPersistenceService _dataQualityInfoPersistenceService;
        private IWaitDialogManager _waitDialogManager ;
        private IDmsDocumentHelper _dmsDocumentHelper;
        private IDmsProtocolEntryCreatorService _dmsProtocolEntryCreatorService;

        #region implementation of interface methods



        /// <summary>
        /// Deletes the given IDs in list order. The user is looked up once before the loop for its
        /// LongName, which the delete call receives; if the user is not found, the run aborts
        /// before anything is deleted. On cancellation the loop stops between documents, so
        /// documents already purged stay deleted with their entries written, and the method returns
        /// normally.
        /// </summary>
        public void PurgeDocumentsFromRecyclebin(IList<string> documents, int userId, string archiveName)
        {
            var documentCount = documents.Count;
            // The dialog is created before the try so that the finally can close it on every exit,
            // including cancellation and rethrown exceptions.
            var waitingDialog = WaitDialogManager.CreateWaitDialogInOwnThreadIndeterminateShowSubStatusText(this, canCancel: true, canShowDetails: false, customParentHandle: null, title: @"Endgültiges Löschen der Dokumente");
            try
            {
                // determine user by id
                var userSchemaPersistenceService = DmsServiceProvider.GetService<IUserSchemaPersistenceService>();
                if (userSchemaPersistenceService == null)
                {
                    throw new DmsAppComponentsWorkflowException("Fehler beim Datenzugriff auf Benutzerinformationen");
                }
                var user = userSchemaPersistenceService.GetUser(u => u.Identifier == userId);
                if (user == null)
                {
                    throw new DmsAppComponentsWorkflowException("Kein Benutzer mit zugehöriger ID gefunden!");
                }
                var documentNbr = 0;
                foreach (var documentId in documents)
                {
                    if (CheckWaitingCanceled(waitingDialog))
                    {
                        break;
                    }
               
                    // The counter advances only for documents actually started, so with 3 IDs the
                    // text reads "Dokument 1 von 3", then 2, then 3.
                    documentNbr++;
                    waitingDialog.SubStatusText = string.Format(@"Endgültiges Löschen - Dokument {0} von {1}", documentNbr, documentCount);

                    IDataQualityInfo dataQualityInfo = null;
                    try
                    {
                        // The entry is built from the document while it is still in the recycle
                        // bin, before deleting it. A document that cannot be loaded arrives here
                        // as ArgumentNullException.
                        dataQualityInfo = CreateDataQualityInfoForDocument(userId, archiveName, documentId);

                        if (dataQualityInfo != null)
                        {
                            try
                            {
                                // PurgeSingleDocument records the failures it recognises in the
                                // entry instead of throwing. Anything else it lets through is
                                // recorded and wrapped here, which ends the whole run.
                                PurgeSingleDocument(archiveName, documentId, user.LongName, dataQualityInfo);
                            }
                            catch (Exception ex)
                            {
                                DmsRecorder.RecordError(DocumentActionsModule.PurgeDocumentsWorkflow, ex);

                                throw new DmsAppComponentsWorkflowException(@"general error during purge", ex);
                            }
                        }
                        else
                        {

                            DmsRecorder.RecordError(DocumentActionsModule.PurgeDocumentsWorkflow,
                                                    @"Cannot create or prepare dataqualityinfo item for protocol - breaking");
                            throw new DmsAppComponentsWorkflowException("Cannot create or prepare dataqualityinfo item for protocol - breaking");
                        }
                    }
                    catch (Exception ex)
                    {
                        // There are three outcomes. An ArgumentNullException gets a replacement
                        // entry carrying its message, and the loop continues. A
                        // DmsAppComponentsWorkflowException is rethrown and aborts the run. Any
                        // other exception is swallowed if an entry already exists, and aborts the
                        // run otherwise.
                        DmsRecorder.RecordError(DocumentActionsModule.PurgeDocumentsWorkflow, ex);
                        if (ex.IsOfType<ArgumentNullException>())
                        {
                            dataQualityInfo = PrepareDataQualityInfoDocumentMissing(archiveName, userId, documentId);
                            dataQualityInfo.Message = ex.Message;
                        }
                        if (ex.IsOfType<DmsAppComponentsWorkflowException>())
                        {
                            throw;
                        }
                        if (dataQualityInfo == null)
                        {
                            throw new DmsAppComponentsWorkflowException("Cannot create or prepare dataqualityinfo item for protocol - breaking");
                        }
                    }
                    finally
                    {
                        // This runs even when the catch rethrows, so the entry of a document whose
                        // purge failed is still persisted before the run aborts.
                        if (dataQualityInfo != null)
                        {
                            DataQualityInfoPersistenceService.InsertDataQualityInfo(dataQualityInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Everything leaving the loop reaches the caller as
                // DmsAppComponentsWorkflowException: exceptions already of that type are rethrown
                // unchanged, and all others are wrapped.
                DmsRecorder.RecordError(DocumentActionsModule.PurgeDocumentsWorkflow, ex);

                if (ex.IsOfType<DmsAppComponentsWorkflowException>())
                
                {
                    throw;
                }
                throw new DmsAppComponentsWorkflowException("general error during workflow - breaking", ex);
            }
            finally
            {
                waitingDialog?.Close();
            }
        }


        /// <summary>
        /// Runs the same purge loop as the list overload, but first builds the ID list from the
        /// request, following UseOnlySelected as set by the prerequisites step. The progress total
        /// is the count from the request, not the list length. If duplicates or empty IDs were
        /// dropped, the last text may read e.g. "Dokument 4 von 5".
        /// </summary>
        public void PurgeDocumentsFromRecyclebin(MultiIndexRequestData requestData, int userId, string archiveName)
        {
            var waitingDialog = WaitDialogManager.CreateWaitDialogInOwnThreadIndeterminateShowSubStatusText(this, canCancel: true, canShowDetails: false, customParentHandle: null, title: @"Endgültiges Löschen der Dokumente");
            try
            {
                waitingDialog.SubStatusText = @"Überprüfe Dokumentinformationen für Löschvorgang";
                IList<string> documentsToDelete;
                int documentNbr;
                if (requestData.UseOnlySelected)
                {
                    // Selected entries are frontend IDs converted through ConvertFrontendUidToGuid.
                    // The all-documents path reads UNIQUE_DOK_ID directly from the mask cursor.
                    documentsToDelete = ReadSelectedDocuments(requestData.SelectedDocuments, requestData.SelectedDocumentsCount, archiveName);
                    documentNbr = requestData.SelectedDocumentsCount;
                }
                else
                {
                    documentsToDelete = ReadAllDocuments(requestData.Mask, requestData.AllDocumentsCount);
                    documentNbr = requestData.AllDocumentsCount;
                }
                var docNbr = 0;
                // determine user by id
                var userSchemaPersistenceService = DmsServiceProvider.GetService<IUserSchemaPersistenceService>();
                if (userSchemaPersistenceService == null)
                {
                    throw new DmsAppComponentsWorkflowException("Fehler beim Datenzugriff auf Benutzerinformationen");
                }
                var user = userSchemaPersistenceService.GetUser(u => u.Identifier == userId);
                if (user == null)
                {
                    throw new DmsAppComponentsWorkflowException("Kein Benutzer mit zugehöriger ID gefunden!");
                }
                foreach (var documentId in documentsToDelete)
                {
                    if (CheckWaitingCanceled(waitingDialog))
                    {
                        break;
                    }

                    docNbr++;
                    waitingDialog.SubStatusText = string.Format(@"Endgültiges Löschen - Dokument {0} von {1}", docNbr, documentNbr);

                    IDataQualityInfo dataQualityInfo = null;
                    try
                    {
                        dataQualityInfo = CreateDataQualityInfoForDocument(userId, archiveName, documentId);

                        if (dataQualityInfo != null)
                        {
                            try
                            {
                                PurgeSingleDocument(archiveName, documentId, user.LongName, dataQualityInfo);
                            }
                            catch (Exception ex)
                            {
                                DmsRecorder.RecordError(DocumentActionsModule.PurgeDocumentsWorkflow, ex);

                                throw new DmsAppComponentsWorkflowException(@"general error during purge", ex);
                            }
                        }
                        else
                        {
                            
                            DmsRecorder.RecordError(DocumentActionsModule.PurgeDocumentsWorkflow,
                                                    @"Cannot create or prepare dataqualityinfo item for protocol - breaking");
                            throw new DmsAppComponentsWorkflowException("Cannot create or prepare dataqualityinfo item for protocol - breaking");
                        }
                    }
                    catch (Exception ex)
                    {
                        DmsRecorder.RecordError(DocumentActionsModule.PurgeDocumentsWorkflow, ex);
                        if (ex.IsOfType<ArgumentNullException>())
                        {
                            dataQualityInfo = PrepareDataQualityInfoDocumentMissing(archiveName, userId, documentId);
                            dataQualityInfo.Message = ex.Message;
                        }
                        if (ex.IsOfType<DmsAppComponentsWorkflowException>())
                        {
                            throw;
                        }
                        if (dataQualityInfo == null)
                        {
                            throw new DmsAppComponentsWorkflowException("Cannot create or prepare dataqualityinfo item for protocol - breaking");
                        }
                    }
                    finally
                    {
                        if (dataQualityInfo != null)
                        {
                            DataQualityInfoPersistenceService.InsertDataQualityInfo(dataQualityInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(DocumentActionsModule.PurgeDocumentsWorkflow, ex);

                if (ex.IsOfType<DmsAppComponentsWorkflowException>())
                {
                    throw;
                }
                throw new DmsAppComponentsWorkflowException("general error during workflow - breaking", ex);
            }
            finally
            {
                waitingDialog?.Close();
            }
        }




        /// <summary>
        /// Deletes one document and records the outcome on the entry. State becomes 10 only when
        /// the delete reports success; a false result leaves State as prepared. A
        /// DmsBusinessException wrapping a DmsDataAccessException with ErrorCode 136 sets State 12.
        /// Data access errors get their message from the protocol entry creator service, while
        /// other business exceptions keep their own message. None of these are rethrown, so the
        /// caller goes on with the next document.
        /// </summary>
        private void PurgeSingleDocument(string archiveName, string documentId, string userName, IDataQualityInfo dataQualityInfo)
        {
            try
            {
                var deleteSuccessfull = DocumentPersistenceService.DeleteDocumentByUniqueDocId(documentId, archiveName, userName);
                if (deleteSuccessfull)
                {
                    dataQualityInfo.State = 10;
                }
            }
            catch (DmsBusinessException ex)
            {
                string message;
                if (ex.InnerException.IsOfType<DmsDataAccessException>())
                {
                    var innerException = ex.InnerException as DmsDataAccessException;
                    if (innerException?.ErrorCode == 136)
                    {
                        dataQualityInfo.State = 12;
                    }
                    message = ProtocolEntryCreatorService.CreateProtocolMessageByException(innerException);
                }
                else
                {
                    message = ex.Message;
                }
                dataQualityInfo.Message = message;
            }
            catch (DmsDataAccessException daException)
            {
                var message = ProtocolEntryCreatorService.CreateProtocolMessageByException(daException);
                dataQualityInfo.Message = message;
            }
        }

        /// <summary>
        /// Loads the document from the recycle bin and builds the entry from it; the document is
        /// disposed when the using block ends. Business error code 110 becomes
        /// ArgumentNullException, which the callers treat as a missing document before continuing.
        /// Every other failure, including a missing user in PrepareDataQualityInfo, becomes
        /// DmsAppComponentsWorkflowException and aborts the run.
        /// </summary>
        private IDataQualityInfo CreateDataQualityInfoForDocument(int userId, string archiveName, string documentId)
        {
            try
            {
                using (var docToArchive = DocumentPersistenceService.GetDeletedDocumentByUniqueDocId(documentId, archiveName, true))
                {
                    return PrepareDataQualityInfo(archiveName, docToArchive, userId);
                    
                }
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(DocumentActionsModule.DmsPurgeService, ex);

                if (ex.IsOfType<DmsBusinessException>() &&
                    ((DmsBusinessException)ex).ErrorCode == 110)
                {
                    throw new ArgumentNullException("Dokument " + documentId + " ist nicht ladbar oder nicht mehr im Papierkorb", ex);
                }
                throw new DmsAppComponentsWorkflowException("Allgemeiner Fehler beim Initialisieren des Protokolleintrags", ex);
            }
        }

        #endregion


        /// <summary>
        /// Splits the selection on semicolons and spaces, dropping empty parts, converts each
        /// frontend ID and keeps only the first occurrence of each converted value. Example: "A;B
        /// A" gives the parts A, B, A and, after conversion, two entries. Returns an empty list
        /// when the string is null or empty or no document helper is available, and then nothing is
        /// purged.
        /// </summary>
        private IList<string> ReadSelectedDocuments(string selectedDocuments, int documentCount, string archiveName)
        {
            
               
                IList<string> documentList = new List<string>();
                if (!string.IsNullOrEmpty(selectedDocuments))
                {
                IList<string> documentArray = selectedDocuments.Split(new[] { ';', ' ' },
                    StringSplitOptions.RemoveEmptyEntries).ToList<string>();
                    
                    if (DmsDocumentHelper != null)
                    {
                        foreach (string documentId in documentArray)
                        {
                            string documentGUID = DmsDocumentHelper.ConvertFrontendUidToGuid(documentId, archiveName);
                            if (!documentList.Contains(documentGUID))
                            {
                                documentList.Add(documentGUID);
                            }
                        }
                    }
                }
                return documentList;
            
        }

        /// <summary>
        /// Walks the mask cursor from the first row for documentCount rows, reading UNIQUE_DOK_ID
        /// from each row and skipping empty and repeated values. A mask object that is not an IMask
        /// yields an empty list. Each document is disposed before the cursor moves on.
        /// </summary>
        private IList<string> ReadAllDocuments(object nativeMaskObject, int documentCount)
        {
            
            IList<string> documentList = new List<string>();
                var maskObject = nativeMaskObject as IMask;
                if (maskObject != null)
                {
                    using (var cursor = maskObject.Cursor)
                    {
                        cursor.First();
                        for (var i = 1; i <= documentCount; i++)
                        {
                            using (var document = cursor.Document)
                            {
                                var documentGuid = document.GetProperty("UNIQUE_DOK_ID");
                                if (!string.IsNullOrEmpty(documentGuid) && !documentList.Contains(documentGuid))
                                {
                                    documentList.Add(documentGuid);
                                }
                            }
                            cursor.Next();
                        }
                    }
                }
                return documentList;
            
           
        }

        /// <summary>
        /// These properties resolve their service on first access and cache it. A null result is
        /// not cached, so a missing service is looked up again on the next access.
        /// </summary>
        private IDmsDocumentPersistenceService DocumentPersistenceService { get { return _documentPersistenceService ?? (_documentPersistenceService = DmsServiceProvider.GetService<IDmsDocumentPersistenceService>()); } }

        private IDataQualityInfoPersistenceService DataQualityInfoPersistenceService { get { return _dataQualityInfoPersistenceService ?? (_dataQualityInfoPersistenceService = DmsServiceProvider.GetService<IDataQualityInfoPersistenceService>()); } }

        private IWaitDialogManager WaitDialogManager { get { return _waitDialogManager ?? (_waitDialogManager = Services.Get<IWaitDialogManager>(true)); } }

        private IDmsDocumentHelper DmsDocumentHelper { get { return _dmsDocumentHelper = _dmsDocumentHelper ?? DmsServiceProvider.GetService<IDmsDocumentHelper>(); } }

        private IDmsProtocolEntryCreatorService ProtocolEntryCreatorService { get { return _dmsProtocolEntryCreatorService ?? (_dmsProtocolEntryCreatorService = Services.Get<IDmsProtocolEntryCreatorService>(true)); } }

       
        /// <summary>
        /// Starts from the entry that the protocol creator builds for the document and marks it as
        /// a purge by the given user, with the archive name as DdcName. The user is looked up again
        /// here, and the user's LongName and FullName go into the new values.
        /// </summary>
        private IDataQualityInfo PrepareDataQualityInfo(string documentContext, IDmsDocument document, int modifyUserId)
        {
            var psDataQualityInfo = ProtocolEntryCreatorService.PrepareProtocolEntryForDocuments(document,documentContext);
            psDataQualityInfo.ModifyUserId = modifyUserId;
            psDataQualityInfo.ChangeKey = "PurgeDocument";
            psDataQualityInfo.DdcName = documentContext;
            
            // determine user by id
            var userSchemaPersistenceService = DmsServiceProvider.GetService<IUserSchemaPersistenceService>();
            if (userSchemaPersistenceService == null)
            {
                throw new DmsAppComponentsWorkflowException("Fehler beim Datenzugriff auf Benutzerinformationen");
            }
            var dmsUserSchema = userSchemaPersistenceService.GetUser(u => u.Identifier == modifyUserId);
            if (dmsUserSchema == null)
            {
                throw new DmsAppComponentsWorkflowException("Kein Benutzer mit zugehöriger ID gefunden!");
            }

            psDataQualityInfo.NewValuesDictionary.Add("USER_MODIFYUSER", dmsUserSchema.LongName);
            psDataQualityInfo.NewValuesDictionary.Add("SYSMODIFYUSER", dmsUserSchema.FullName);
            return psDataQualityInfo;
        }


        /// <summary>
        /// Builds an entry from scratch when the document cannot be loaded: State 11, XxSysId and
        /// PlugInId zero, and the current local time. Old and new values are identical because
        /// nothing was read. An ID that parses as a Guid is stored under UNIQUE_DOK_ID and anything
        /// else under XHDOC; e.g. "3f2504e0-4f89-11d3-9a0c-0305e82c3301" goes to UNIQUE_DOK_ID and
        /// "4711" to XHDOC.
        /// </summary>
        private IDataQualityInfo PrepareDataQualityInfoDocumentMissing(string archiveName, int userId, string guid)
        {
            var dataQualityInfoDto = DmsServiceProvider.GetDto<IDataQualityInfo>();
            dataQualityInfoDto.ModifyUserId = userId;
            dataQualityInfoDto.ChangeKey = "PurgeDocument";
            dataQualityInfoDto.DdcName = archiveName;
            dataQualityInfoDto.XxSysId = 0;
            dataQualityInfoDto.PlugInId = 0;
            dataQualityInfoDto.State = 11;
            dataQualityInfoDto.ModifyDate = DateTime.Now;
            // determine user by id
            var userSchemaPersistenceService = DmsServiceProvider.GetService<IUserSchemaPersistenceService>();
            if (userSchemaPersistenceService == null)
            {
                throw new DmsAppComponentsWorkflowException("Fehler beim Datenzugriff auf Benutzerinformationen");
            }
            var dmsUserSchema = userSchemaPersistenceService.GetUser(u => u.Identifier == userId);
            if (dmsUserSchema == null)
            {
                throw new DmsAppComponentsWorkflowException("Kein Benutzer mit zugehöriger ID gefunden!");
            }
            Guid companyGuid;
            if (Guid.TryParse(guid, out companyGuid))
            {
                dataQualityInfoDto.NewValuesDictionary.Add("UNIQUE_DOK_ID", guid);
                dataQualityInfoDto.OldValuesDictionary.Add("UNIQUE_DOK_ID", guid);
            }
            else
            {
                dataQualityInfoDto.NewValuesDictionary.Add("XHDOC", guid);
                dataQualityInfoDto.OldValuesDictionary.Add("XHDOC", guid);
            }
            dataQualityInfoDto.NewValuesDictionary.Add("USER_MODIFYUSER", dmsUserSchema.LongName);
            dataQualityInfoDto.NewValuesDictionary.Add("SYSMODIFYUSER", dmsUserSchema.FullName);

            dataQualityInfoDto.OldValuesDictionary.Add("USER_MODIFYUSER", dmsUserSchema.LongName);
            dataQualityInfoDto.OldValuesDictionary.Add("SYSMODIFYUSER", dmsUserSchema.FullName);

            return dataQualityInfoDto;
        }


        /// <summary>
        /// A null dialog never reports cancellation, so the loop then processes every document.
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
