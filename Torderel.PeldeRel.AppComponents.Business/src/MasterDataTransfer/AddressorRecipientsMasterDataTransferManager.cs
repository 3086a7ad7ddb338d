/*
 * Empties the stored table of senders and recipients, then refills it in two passes from an
 * inbound/outbound data provider. The first pass copies the standard entries; the second copies
 * the individual entries from a file under the active data path, but only when the environment
 * allows it. ExecuteMasterDataTransfer fixes that order and attaches each pass's TransferResult as
 * a sub-result, stopping early when a result forbids further work. Both passes read everything
 * first, then save item by item through SaveAdressorRecipientToDms, which inserts or updates by
 * Number. Progress goes to an optional wait dialog whose cancellation token ends a pass, and
 * headers, warnings, errors and counts go to the transfer log.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using global::Torderel.PeldeRel.AppComponents.PrivateInterface;
    using global::Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
    using global::Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;
    using global::Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation;
    using global::Torderel.PeldeRel.Shared.Interfaces;
    using global::Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using global::Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using global::Torderel.PeldeRel.Shared.Interfaces.Services;
    using Torderel.Framework.Diagnostics;
    using Torderel.Framework.ResourceDataModel;
    using Torderel.Framework.WorkItemModel;

    using IAddressorRecipientsMasterDataTransferManager = global::Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer.IAddressorRecipientsMasterDataTransferManager;

    /// <summary>
    /// Übergabe von Absender/Empfänger aus Saperion
    /// </summary>
    [global::Torderel.Framework.PlugInModel.Service(typeof(IAddressorRecipientsMasterDataTransferManager))]
    public sealed class AddressorRecipientsMasterDataTransferManager : IAddressorRecipientsMasterDataTransferManager
    {
        /// <summary>
        /// The work item whose service collection supplies every dependency below; it is the only
        /// state the constructor sets.
        /// </summary>
        private readonly WorkItem workItem;

        /// <summary>
        /// This and the service fields below stay null until their property is first read, then
        /// hold the instance fetched from the work item.
        /// </summary>
        private IEnvironmentService environmentService;

        /// <summary>Service zum Zugriff auf die Stammdaten von Saperion.</summary>
        private IInboundOutboundAddressorRecipientsDataProvider inboundOutboundAddressorRecipientsDataProvider;

        private IAddressorRecipientPersistenceService addressorRecipientPersistenceService;
        private IResourceDataManager resourceDataManager;
        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;
        private IMasterDataTransferEnvironmentService _masterDataTransferEnvironmentService;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AddressorRecipientsMasterDataTransferManager"/> Klasse.
        /// </summary>
        /// <param name="workItem">Das zugrundeliegende Workitem.</param>
        public AddressorRecipientsMasterDataTransferManager([global::Torderel.Framework.ServiceModel.ServiceDependency] WorkItem workItem)
        {
            // Only stores the work item; services are fetched from it when first needed, not here.
            this.workItem = workItem;
        }

        /// <summary>
        /// Each property below follows one pattern: return the cached field if set, otherwise fetch
        /// the service from the work item, store it and return it, so later calls reuse that same
        /// instance.
        /// </summary>
        private IResourceDataManager ResourceDataManager => resourceDataManager ?? (resourceDataManager = workItem.Services.Get<IResourceDataManager>(true));

        private IEnvironmentService EnvironmentService => environmentService ?? (environmentService = workItem.Services.Get<IEnvironmentService>(true));

        private IAddressorRecipientPersistenceService AddressorRecipientPersistenceService => addressorRecipientPersistenceService
                                                                                              ??
                                                                                              (addressorRecipientPersistenceService =
                                                                                               workItem.Services.Get<IAddressorRecipientPersistenceService>(true));

        private IInboundOutboundAddressorRecipientsDataProvider InboundOutboundAddressorRecipientsDataProvider => inboundOutboundAddressorRecipientsDataProvider
                                                                                                                   ??
                                                                                                                   (inboundOutboundAddressorRecipientsDataProvider =
                                                                                                                    workItem.Services.Get<IInboundOutboundAddressorRecipientsDataProvider>(true));


        /// <summary>
        /// Log writer shared by all steps: headers, info lines, warnings, errors and final counts
        /// all go through it, and most calls also write into the TransferResult passed along.
        /// </summary>
        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager => _protocolMasterDataTransferManager
                                                                                              ?? (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true));

        /// <summary>
        /// Consulted only by the individual pass, to decide whether that pass runs at all.
        /// </summary>
        private IMasterDataTransferEnvironmentService MasterDataTransferEnvironmentService => _masterDataTransferEnvironmentService
                                                                                              ?? (_masterDataTransferEnvironmentService = workItem.Services.Get<IMasterDataTransferEnvironmentService>(true));



        /// <summary>
        /// Übergibt alle Absender und Empfänger aus Saperion in den DMS-Daten-Bereich.
        /// </summary>
        /// <param name="waitingDialog">Der Wartedialog um Statusmeldungen zu schreiben.</param>
        /// <returns>Das Ergebnis der Übergabe.</returns>
        public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog)
        {
            // The scope spans the delete and both passes; disposing it at the end of the using
            // block closes it on every exit path, including early returns and rethrows.
            using (DmsRecorder.RecordScope(Reasons.LogicalModelRead, OpCodes.AddressorRecipientsMasterDataTransferManagerModule.ExecuteMasterDataTransfer, null, Namespace.TraceCategory))
            {
                // Created up front so the catch blocks have a result to write into if anything
                // throws before Delete returns one.
                var result = new TransferResult();

                try
                {
                    // Delete's result replaces the initial one and becomes the parent that both
                    // passes attach to. Clearing first matters because SaveAdressorRecipientToDms
                    // looks up by Number, so after the delete each lookup only finds entries
                    // written earlier in this same run.
                    result = Delete();

                    // When CheckContinueWorkAllowed returns false after the delete, neither pass
                    // runs and the delete result, with its logged error, is returned as is.
                    if (!result.CheckContinueWorkAllowed())
                    {
                        return result;
                    }


                    // The standard pass runs first, so an individual entry with the same Number
                    // finds the standard entry already stored. It then updates that entry when the
                    // comparer reports a difference. Example: standard 7/"Miller" is inserted,
                    // then individual 7/"Miller Ltd." overwrites the name of record 7.
                    result.AddSubResult(TransferAllAddressorRecipients(waitingDialog));

                    // Checked against the merged result, so whatever the standard pass recorded
                    // decides whether the individual pass runs.
                    if (!result.CheckContinueWorkAllowed())
                    {
                        return result;
                    }

                    // Attached without a further check because nothing follows it.
                    result.AddSubResult(TransferAllAddressorRecipientsIndividual(waitingDialog));

                    return result;
                }
                catch (DmsAppComponentsBusinessException appBusinessException)
                {
                    // Business exceptions are logged as an error into the result, and the method
                    // falls through to return it; they are never rethrown here.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.AddressorRecipientsMasterDataTransferManagerModule.ExecuteMasterDataTransfer,
                                                                            Namespace.TraceCategory,
                                                                            result,
                                                                            appBusinessException,
                                                                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Error");
                }
                catch (Exception ex)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.AddressorRecipientsMasterDataTransferManagerModule.ExecuteMasterDataTransfer,
                                                                            Namespace.TraceCategory,
                                                                            result,
                                                                            ex,
                                                                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Error");
                    // Other exceptions are logged the same way and swallowed unless
                    // DmsExceptionHelper classes them as system exceptions. Those are rethrown
                    // with a bare throw, which keeps the original stack trace.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                }

                // Reached only after a caught exception that was not rethrown; the result then
                // holds the logged error plus any sub-results added before the failure.
                return result;
            }
        }


        /// <summary>
        /// Löscht die gesamte Tabelle mit den DMS Absender und Empfänger.
        /// </summary>
        /// <returns>Das Ergebnis der Löschung</returns>
        private TransferResult Delete()
        {
            using (DmsRecorder.RecordScope(Reasons.LogicalModelDelete, OpCodes.AddressorRecipientsMasterDataTransferManagerModule.Delete, null, Namespace.TraceCategory))
            {
                var result = new TransferResult();

                try
                {
                    // Removes every stored entry in one call; the result is marked Successful only
                    // if that call returns without throwing.
                    AddressorRecipientPersistenceService.DeleteAllAddressorRecipients();
                    result.ResultCode = ResultCode.Successful;
                }
                catch (Exception ex)
                {
                    // Exceptions accepted by IsDmsException become a logged delete error in the
                    // returned result, which ExecuteMasterDataTransfer then checks. Any other
                    // exception propagates to that method's own catch blocks.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.AddressorRecipientsMasterDataTransferManagerModule.Delete,
                                                                                Namespace.TraceCategory,
                                                                                result,
                                                                                ex,
                                                                                "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Delete_Error");
                    }
                    else
                    {
                        throw;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Überträgt alle Absender und Empfänger in den DMS-Daten-Bereich.
        /// </summary>
        /// <param name="waitingDialog">Der Wartedialog um Statusmeldungen zu schreiben.</param>
        /// <returns>Das Ergebnis der Übergabe.</returns>
        private TransferResult TransferAllAddressorRecipients(IWaitDialog waitingDialog)
        {
            using (DmsRecorder.RecordScope(Reasons.LogicalModelRead, OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipients, null, Namespace.TraceCategory))
            {
                var result = new TransferResult();

                try
                {
                    // The section header goes to the log before reading, so it appears even when
                    // the read fails and the pass ends early.
                    ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_AddressorRecipient_Header_All");
                    IEnumerable<IAddressorRecipient> addressorRecipients;

                    // The read has its own try, so a read failure is logged with a read-specific
                    // message and ends the pass at once, while save failures further down are
                    // handled per item.
                    try
                    { 
                        var currentProgressMessage = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        SetWaitingSubText(waitingDialog, currentProgressMessage);
                        // Fetches the complete list in one call before any save; the dialog shows
                        // the read message while this runs.
                        addressorRecipients = InboundOutboundAddressorRecipientsDataProvider.GetAllAddressorRecipients();
                    }
                    catch (Exception ex)
                    {
                        if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                        {
                            ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipients,
                                                                                    Namespace.TraceCategory,
                                                                                    result,
                                                                                    ex,
                                                                                    "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Read_Result_Error");
                            // The pass ends with only the read error logged; no counts are written
                            // because the loop never starts.
                            return result;
                        }

                        // Exceptions not accepted by IsDmsException leave this inner block and
                        // reach the outer catch, which logs them under the write error text.
                        throw;
                    }



                    // One comparer instance serves every item of this pass.
                    var equalityComparer = new AddressorRecipientEqualityComparer();
                    int currentOperationsIndex = 0;
                    // Materializing once lets the count and the loop share a single enumeration;
                    // an array from the provider is reused as is, and any other sequence is copied
                    // by ToArray.
                    var addressorRecipientsList = addressorRecipients as IAddressorRecipient[] ?? addressorRecipients.ToArray();
                    // The total is fixed before the loop and is reported in the log even if the
                    // loop stops early.
                    int totalOperationsCount = addressorRecipientsList.Count();
                    int successOperationsCount = 0;

                    // The progress template is read once, then formatted per item with the
                    // one-based index and the total as arguments 0 and 1. For example, saving the
                    // third of 250 entries formats it with 3 and 250.
                    var currentSaveProgresssTextBase = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Write_Progress", "Torderel.PeldeRel.AppComponents.Resources");

                    foreach (IAddressorRecipient addressorRecipient in addressorRecipientsList)
                    {
                        try
                        {
                            // Cancellation is checked before each item, so an item already being
                            // saved always finishes. On cancel, CheckWaitingCanceled sets this
                            // pass's result to Aborted and the loop breaks, skipping the remaining
                            // items.
                            if (CheckWaitingCanceled(waitingDialog, result))
                            {
                                break;
                            }

                            // Incremented before saving, so the index counts started items, while
                            // successOperationsCount counts only saves that returned normally.
                            ++currentOperationsIndex;

                            SetWaitingSubText(waitingDialog,
                                              string.Format(currentSaveProgresssTextBase, currentOperationsIndex, totalOperationsCount));

                            SaveAdressorRecipientToDms(addressorRecipient, equalityComparer);
                            // Skipped when the save throws, so failed items show up as the gap
                            // between the success and total counts. Example: 100 entries with 2
                            // failed saves are logged as 98 of 100.
                            ++successOperationsCount;
                        }
                        catch (Exception ex)
                        {
                            // A DMS exception for one entry becomes a warning naming that entry
                            // via GetBez, and the loop moves on. Any other exception ends the loop
                            // and reaches the outer catch.
                            if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                            {
                                ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipients, Namespace.TraceCategory, result, ex, GetBez(addressorRecipient));
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }

                    // Logged after the loop on every exit that did not throw, including
                    // cancellation. Example: a cancel seen before the 41st of 250 entries, with no
                    // failures, logs 40 of 250.
                    ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipients,
                                                                            Namespace.TraceCategory,
                                                                            result,
                                                                            successOperationsCount,
                                                                            totalOperationsCount,
                                                                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleAddressorOrRecipient");
                }
                catch (DmsAppComponentsBusinessException appCompEx)
                {
                    // Business exceptions from anywhere in the pass, including the log calls, are
                    // logged under the write error text, and the partial result is returned.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipients,
                                                                            Namespace.TraceCategory,
                                                                            result,
                                                                            appCompEx,
                                                                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Write_Error");

                }
                catch (Exception ex)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipients,
                                                                            Namespace.TraceCategory,
                                                                            result,
                                                                            ex,
                                                                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Write_Error");
                    // As in ExecuteMasterDataTransfer, only system exceptions are rethrown, here
                    // into that method's catch blocks.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                }


                return result;
            }
        }

        /// <summary>
        /// Builds the entry label for per-item warnings by formatting the single-item resource text
        /// with the entry's Number. A null entry yields an empty string instead of throwing. The
        /// resource is fetched on each call, and the only caller here is the failure branch.
        /// </summary>
        private string GetBez(IAddressorRecipient dto)
        {
            if (dto == null)
            {
                return string.Empty;
            }

            var bezResource = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleAddressorOrRecipient", "Torderel.PeldeRel.AppComponents.Resources");

            return string.Format(bezResource, dto.Number);
        }

        /// <summary>
        /// Same as GetBez but with the individual-entry resource text, so warnings from the second
        /// pass are labelled differently.
        /// </summary>
        private string GetBezIndiv(IAddressorRecipient dto)
        {
            if (dto == null)
            {
                return string.Empty;
            }

            var bezResource = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleAddressorOrRecipientIndiv", "Torderel.PeldeRel.AppComponents.Resources");

            return string.Format(bezResource, dto.Number);
        }

        /// <summary>
        /// Returns true only when a dialog exists and its token has been cancelled, and in that
        /// case also marks the given result as Aborted. Without a dialog, a pass can never be
        /// cancelled.
        /// </summary>
        private bool CheckWaitingCanceled(IWaitDialog waitingDialog, TransferResult transferResult)
        {
            if (waitingDialog != null)
            {
                if (waitingDialog.CancellationToken.IsCancellationRequested)
                {
                    transferResult.ResultCode = ResultCode.Aborted;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Lets every pass run without a wait dialog: a null dialog makes status updates do
        /// nothing.
        /// </summary>
        private void SetWaitingSubText(IWaitDialog waitDialog, string subText)
        {
            if (waitDialog == null)
            {
                return;
            }

            waitDialog.SubStatusText = subText;
        }

        /// <summary>
        /// Überträgt Stammdaten von Saperion in den DMS-Datenbereich.
        /// </summary>
        /// <param name="addressorRecipient">Absender/Empfänger von Saperion</param>
        /// <param name="addressorRecipientEqualityComparer">Der EqualityComparer um DTOs vergleichen zu können.</param>
        private void SaveAdressorRecipientToDms(IAddressorRecipient addressorRecipient, AddressorRecipientEqualityComparer addressorRecipientEqualityComparer)
        {
            using (DmsRecorder.RecordScope(Reasons.LogicalModelUpdate | Reasons.LogicalModelInsert,
                OpCodes.AddressorRecipientsMasterDataTransferManagerModule.SaveAdressorRecipientToDms, null, Namespace.TraceCategory))
            {
                Guard.ArgumentNotNull(addressorRecipient, "addressorRecipient");
                Guard.ArgumentNotNull(addressorRecipientEqualityComparer, "addressorRecipientEqualityComparer");

                // Number is the lookup key. Two source entries with the same Number end up as one
                // stored record: the first is inserted, and the second updates it if the comparer
                // sees a difference.
                int adressorRecipientUniqueIdentifier = addressorRecipient.Number;

                var adressorRecipientSaved = AddressorRecipientPersistenceService.GetAddressorRecipientByNumber(adressorRecipientUniqueIdentifier);


                if (adressorRecipientSaved != null)
                {
                    // A stored record is updated only if EqualsTo with the comparer reports a
                    // difference, which avoids writes for unchanged entries. The existing object
                    // is modified in place, so its fields not set by SetRelevantData keep their
                    // stored values.
                    if (!adressorRecipientSaved.EqualsTo(addressorRecipient, addressorRecipientEqualityComparer))
                    {
                        SetRelevantData(adressorRecipientSaved, addressorRecipient);
                        AddressorRecipientPersistenceService.UpdateAddressorRecipient(adressorRecipientSaved);
                    }

                    return;
                }

                // No record with this Number exists yet, so a fresh DTO from DmsServiceProvider is
                // filled and inserted.
                adressorRecipientSaved = DmsServiceProvider.GetDto<IAddressorRecipient>();
                SetRelevantData(adressorRecipientSaved, addressorRecipient);
                AddressorRecipientPersistenceService.InsertAddressorRecipient(adressorRecipientSaved);
            }
        }

        /// <summary>
        /// Setzt die relevanten Daten für Absender/Empfänger
        /// </summary>
        /// <param name="target">Das Zieldto.</param>
        /// <param name="source">Das Quelldto.</param>
        private void SetRelevantData(IAddressorRecipient target, IAddressorRecipient source)
        {
            using (DmsRecorder.RecordScope(Reasons.LogicalModelUpdate | Reasons.LogicalModelInsert, OpCodes.AddressorRecipientsMasterDataTransferManagerModule.SetRelevantData, null, Namespace.TraceCategory))
            {
                Guard.ArgumentNotNull(target, "target");
                Guard.ArgumentNotNull(source, "source");

                // Only Number and Name come from the source. Every record written by the transfer
                // is also stamped with the modify user "transfer" and index state 0, on insert and
                // update alike.
                target.SysModifyUser = "transfer";
                target.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;
                target.Number = source.Number;
                target.Name = source.Name;
            }
        }


        /// <summary>
        /// Überträgt alle individuellen Absender und Empfänger in den DMS-Daten-Bereich.
        /// </summary>
        /// <param name="waitingDialog">Der Wartedialog um Statusmeldungen zu schreiben.</param>
        /// <returns>Das Ergebnis der Übergabe.</returns>
        private TransferResult TransferAllAddressorRecipientsIndividual(IWaitDialog waitingDialog)
        {
            using (DmsRecorder.RecordScope(Reasons.LogicalModelRead, OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipientsIndividual, null, Namespace.TraceCategory))
            {
                var result = new TransferResult();

                try
                {
                    // Written before the checks below, so the log shows this section even when the
                    // pass is skipped.
                    ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_AddressorRecipient_Individual_Header_All");
                    

                    // When the environment service reports that the individual transfer is not
                    // possible, only an info line is logged. The result is returned without a
                    // warning or error added to it.
                    if(!MasterDataTransferEnvironmentService.IsAddressorRecipientsIndividualTransferPossible())
                    {
                        ProtocolMasterDataTransferManager.WriteLine(OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipientsIndividual, Namespace.TraceCategory, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Zmsd_Not_Installed_Info_Text");
                        return result;
                    }

                    var activeDatenpfad = EnvironmentService.GetZmsdActiveDataPath();

                    // An empty or whitespace path ends the pass with a warning, since there is no
                    // folder to look in for the file.
                    if (string.IsNullOrWhiteSpace(activeDatenpfad))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarning(
                            OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipientsIndividual, 
                            Namespace.TraceCategory, 
                            result, 
                            null,
                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_No_Active_Datapath_Warn_Text");
                        return result;
                    }

                    // Path.Combine inserts the directory separator between the active data path
                    // and the file name when needed.
                    var pfad = System.IO.Path.Combine(activeDatenpfad, "ZM_INI.DAT");

                    // A missing file also ends the pass with a warning. The full path is passed as
                    // a message argument, so the log shows where the file was expected.
                    if (!System.IO.File.Exists(pfad))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarning(
                            OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipientsIndividual,
                            Namespace.TraceCategory,
                            result,
                            null,
                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Indiv_No_Zminidat_Warn_Text", 
                            null,
                            false,
                            pfad);
                        return result;
                    }

                    IEnumerable<IAddressorRecipient> addressorRecipients;

                    try 
                    {
                        var currentProgressMessage = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Indiv_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        SetWaitingSubText(waitingDialog, currentProgressMessage);
                        // Unlike the standard read, this call receives the file path. From here on
                        // the pass mirrors TransferAllAddressorRecipients step for step, differing
                        // only in resource texts and the GetBezIndiv label.
                        addressorRecipients = InboundOutboundAddressorRecipientsDataProvider.GetAllAddressorRecipientsIndividual(pfad);
                    }
                    catch (Exception ex)
                    {
                        if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                        {
                            ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipientsIndividual,
                                                                                    Namespace.TraceCategory,
                                                                                    result,
                                                                                    ex,
                                                                                    "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Indiv_Read_Result_Error");
                            return result;
                        }

                        throw;
                    }



                    var equalityComparer = new AddressorRecipientEqualityComparer();
                    int currentOperationsIndex = 0;
                    var addressorRecipientsList = addressorRecipients as IAddressorRecipient[] ?? addressorRecipients.ToArray();
                    int totalOperationsCount = addressorRecipientsList.Count();
                    int successOperationsCount = 0;

                    // The same save progress template as the standard pass, formatted with this
                    // pass's own index and total.
                    var currentSaveProgresssTextBase = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Write_Progress", "Torderel.PeldeRel.AppComponents.Resources");

                    foreach (IAddressorRecipient addressorRecipient in addressorRecipientsList)
                    {
                        try
                        {
                            // A cancel here marks only this pass's result as Aborted; the standard
                            // pass's result, already attached to the parent, is left unchanged.
                            if (CheckWaitingCanceled(waitingDialog, result))
                            {
                                break;
                            }

                            ++currentOperationsIndex;

                            SetWaitingSubText(waitingDialog,
                                              string.Format(currentSaveProgresssTextBase, currentOperationsIndex, totalOperationsCount));

                            SaveAdressorRecipientToDms(addressorRecipient, equalityComparer);
                            ++successOperationsCount;
                        }
                        catch (Exception ex)
                        {
                            if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                            {
                                // Failed items are labelled with GetBezIndiv, so their warnings
                                // name them as individual entries.
                                ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipientsIndividual,
                                    Namespace.TraceCategory, result, ex, GetBezIndiv(addressorRecipient));
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }

                    // Counts are logged under the individual item name, keeping them apart from
                    // the standard pass's counts in the log.
                    ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipientsIndividual,
                        Namespace.TraceCategory,
                        result,
                        successOperationsCount,
                        totalOperationsCount,
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleAddressorOrRecipientIndiv");
                }
                catch (DmsAppComponentsBusinessException appCompEx)
                {
                    // The outer handlers match those of the standard pass but log under the
                    // individual write error text.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipientsIndividual,
                                                                            Namespace.TraceCategory,
                                                                            result,
                                                                            appCompEx,
                                                                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Indiv_Write_Error");

                }
                catch (Exception ex)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipientsIndividual,
                                                                            Namespace.TraceCategory,
                                                                            result,
                                                                            ex,
                                                                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Indiv_Write_Error");
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                }


                return result;
            }
        }
    }

}
