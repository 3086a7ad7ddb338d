/*
 * Reads every incoming mail type from the source provider and writes a copy of each into the
 * document store, after first deleting all existing entries there. ExecuteMasterDataTransfer
 * drives the run: it writes a protocol header, calls Delete, and stops if that result does not
 * allow further work. Otherwise it loads the source list and saves the items one by one through
 * SaveInboundTypeToDms and SetRelevantData. Progress text and cancellation go through an optional
 * wait dialog, and every outcome is written via the protocol manager into the TransferResult
 * returned to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    [Service(typeof(IInboundTypeMasterDataTransferManager))]
    public sealed class InboundTypeMasterDataTransferManager : IInboundTypeMasterDataTransferManager
    {
        #region Fields

        /// <summary>
        /// Service container for this run; every dependency below is looked up through its Services
        /// collection.
        /// </summary>
        private readonly WorkItem workItem;
        /// <summary>
        /// Backing fields for the lazy properties; each stays null until its property is first
        /// read.
        /// </summary>
        private IResourceDataManager _resourceDataManager;
        private IInboundOutboundAddressorRecipientsDataProvider _inboundOutboundAddressorRecipientsDataProvider;
        private IInboundTypePersistenceService _inboundTypePersistenceService;
        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;
        #endregion

        #region Constructor

        public InboundTypeMasterDataTransferManager([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }

        #endregion

        #region Property

        private IResourceDataManager ResourceDataManager
        {
            // Resolves the service on first access and caches it in the field, so later reads
            // reuse the same instance; the properties below follow the same pattern.
            get { return _resourceDataManager ?? (_resourceDataManager = workItem.Services.Get<IResourceDataManager>(true)); }
        }

        private IInboundTypePersistenceService InboundTypePersistenceService
        {
            get { return _inboundTypePersistenceService ?? (_inboundTypePersistenceService = workItem.Services.Get<IInboundTypePersistenceService>(true)); }
        }

        private IInboundOutboundAddressorRecipientsDataProvider InboundOutboundAddressorRecipientsDataProvider
        {
            get { return _inboundOutboundAddressorRecipientsDataProvider ?? (_inboundOutboundAddressorRecipientsDataProvider = workItem.Services.Get<IInboundOutboundAddressorRecipientsDataProvider>(true)); }
        }

        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
        {
            get { return _protocolMasterDataTransferManager ?? (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true)); }
        }

        #endregion

        #region IInboundTypeMasterDataTransferManager implementation

        public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog)
        {
            // Records the entry point for the whole transfer; the using block disposes the scope
            // on every return path, including the early returns inside.
            using (DmsRecorder.RecordScope(Reasons.EntryPoint, OpCodes.InboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, null, Namespace.TraceCategory, this))
            {
                var transferResult = new TransferResult();
                // The header is written before the try, so an exception here is not turned into a
                // protocol error by the catch blocks below.
                ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_InboundType_Header_All");
                try
                {
                    var subText = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    SetWaitingSubText(waitingDialog, subText);

                    // Replaces the empty result with the one from Delete, so a deletion failure
                    // recorded there decides whether the copy goes ahead; the same object then
                    // collects warnings and counts for the rest of the run.
                    transferResult = Delete();
                    if (!transferResult.CheckContinueWorkAllowed())
                    {
                        return transferResult;
                    }

                    IEnumerable<IInboundType> inboundTypes;
                    // Reading the source list has its own handler: a DMS exception ends the run
                    // with a read error rather than the write error used by the outer handlers,
                    // while any other exception falls through to them.
                    try
                    {
                        inboundTypes = InboundOutboundAddressorRecipientsDataProvider.GetAllInboundTypes();
                    }
                    catch (Exception e)
                    {
                        if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(e))
                        {
                            ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, e, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Read_Result_Error");
                            return transferResult;
                        }
                        throw;
                    }
                    var comparer = new InboundTypeEqualityComparer();
                    var processedItems = 0;
                    // Materializes the sequence once, reusing it when it already is an array, so
                    // counting and iterating do not enumerate the provider result twice.
                    var inboundTypesArray = inboundTypes as IInboundType[] ?? inboundTypes.ToArray();
                    var maxItems = inboundTypesArray.Count();
                    var successItems = 0;
                    var subTextWriteFormat = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Write_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    foreach (var item in inboundTypesArray)
                    {
                        try
                        {
                            // Cancellation is checked only before each item, so an item that has
                            // started is always finished. For example, with 10 items and a cancel
                            // requested while the fourth is saving, the loop breaks at the fifth
                            // check with processedItems 4 and maxItems 10.
                            if (CheckWaitingCanceled(waitingDialog, transferResult))
                            {
                                break;
                            }
                            // processedItems counts attempts for the progress text, while
                            // successItems rises only after the save returns, so a failed item
                            // shows up in the progress but not in the success count.
                            processedItems++;
                            SetWaitingSubText(waitingDialog, string.Format(subTextWriteFormat, processedItems, maxItems));
                            SaveInboundTypeToDms(item, comparer);
                            successItems++;
                        }
                        catch (Exception e)
                        {
                            // A DMS exception for one item is logged as a warning with that item's
                            // label and the loop moves on; any other exception leaves the loop and
                            // reaches the outer catch.
                            if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(e))
                            {
                                ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.InboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, e, item.GetBez(ResourceDataManager));
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }
                    // Reports successItems against maxItems, the full source count, so a cancelled
                    // or partly failed run shows fewer successes than items.
                    ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.InboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, successItems, maxItems, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleInboundType");
                    return transferResult;
                }
                catch (DmsAppComponentsBusinessException e)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, e, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Write_Error");
                }
                catch (Exception e)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, e, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Write_Error");
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                }
                return transferResult;
            }
        }
        #endregion

        #region WaitingDialog

        /// <summary>
        /// Returns true and marks the result as cancelled once the dialog's token has been
        /// signalled; without a dialog it always returns false, so the run cannot be cancelled.
        /// </summary>
        private bool CheckWaitingCanceled(IWaitDialog waitingDialog, TransferResult transferResult)
        {
            if (waitingDialog != null)
            {
                if (waitingDialog.CancellationToken.IsCancellationRequested)
                {
                    transferResult.ResultCode = ResultCode.Cancellation;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Does nothing when there is no dialog, so the transfer can also run without any user
        /// interface.
        /// </summary>
        private void SetWaitingSubText(IWaitDialog waitDialog, string subText)
        {
            if (waitDialog == null)
            {
                return;
            }
            waitDialog.SubStatusText = subText;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Clears every existing inbound type in the store and reports the outcome in a fresh
        /// result. The result is Success when the delete returns, a protocol error for a DMS
        /// exception, and any other exception is rethrown.
        /// </summary>
        private TransferResult Delete()
        {
            using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.InboundTypeMasterDataTransferManagerModule.Delete, null, Namespace.TraceCategory, this))
            {
                var transferResult = new TransferResult();

                try
                {
                    InboundTypePersistenceService.DeleteAllInboundTypes();
                    transferResult.ResultCode = ResultCode.Success;
                }
                catch (Exception e)
                {
              
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(e))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundTypeMasterDataTransferManagerModule.Delete, Namespace.TraceCategory, transferResult, e, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Delete_Error");
                    }
                    else
                    {
                        throw;
                    }
                }
                return transferResult;
            }
        }

        /// <summary>
        /// Creates a fresh DTO for each item instead of inserting the source object, so only the
        /// fields chosen in SetRelevantData reach the store.
        /// </summary>
        private void SaveInboundTypeToDms(IInboundType inboundType, InboundTypeEqualityComparer inboundTypeEqualityComparer)
        {
            using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.InboundTypeMasterDataTransferManagerModule.SaveInboundTypeToDms, null, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(inboundType, "inboundType");
                Guard.ArgumentNotNull(inboundTypeEqualityComparer, "inboundTypeEqualityComparer");

                IInboundType target = DmsServiceProvider.GetDto<IInboundType>();
                SetRelevantData(target, inboundType);
                InboundTypePersistenceService.InsertInboundType(target);
            }
        }

        /// <summary>
        /// Copies only Name, Active and Guid from the source, so the stored entry carries the same
        /// Guid as the source item. The modify user and the index state are set to the same fixed
        /// values for every transferred item.
        /// </summary>
        private void SetRelevantData(IInboundType target, IInboundType source)
        {
            using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.InboundTypeMasterDataTransferManagerModule.SetRelevantData, null, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(target, "target");
                Guard.ArgumentNotNull(source, "source");

                target.SysModifyUser = "transfer";
                target.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;
                target.Name = source.Name;
                target.Active = source.Active;
                target.Guid = source.Guid;
            }
        } 
        #endregion
    }
}
