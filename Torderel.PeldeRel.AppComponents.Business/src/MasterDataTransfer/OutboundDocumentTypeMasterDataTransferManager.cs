/*
 * Replaces all stored outbound document types with a fresh copy of the full list from the
 * addressor/recipients data provider. The order is fixed: protocol header, delete everything, read
 * all, then insert one item at a time with progress text and a cancellation check before each
 * insert. A failed delete or read stops the run with an error in the result. A failed single
 * insert only adds a warning for that item. Exceptions that the DMS handler does not recognise go
 * to the outer catch, where they are logged and rethrown only when they are system exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Diagnostics;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
  [Service(typeof(IOutboundDocumentTypeMasterDataTransferManager))]
  public sealed class OutboundDocumentTypeMasterDataTransferManager : IOutboundDocumentTypeMasterDataTransferManager
  {
    /// <summary>
    /// Service container used by the lazy properties below.
    /// </summary>
    private readonly WorkItem workItem;
    private IResourceDataManager _resourceDataManager;
    private IInboundOutboundAddressorRecipientsDataProvider _inboundOutboundAddressorRecipientsDataProvider;
    private IOutboundDocumentTypePersistenceService _outboundDocumentTypePersistenceService;
    private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

    public OutboundDocumentTypeMasterDataTransferManager([ServiceDependency]WorkItem workItem)
    {
      this.workItem = workItem;
    }

    private IResourceDataManager ResourceDataManager
    {
      // Each collaborator is fetched once on first use and cached in its field for the lifetime of
      // this service.
      get { return _resourceDataManager ?? (_resourceDataManager = workItem.Services.Get<IResourceDataManager>(true)); }
    }

    private IOutboundDocumentTypePersistenceService OutboundDocumentTypePersistenceService
    {
      get { return _outboundDocumentTypePersistenceService ?? (_outboundDocumentTypePersistenceService = workItem.Services.Get<IOutboundDocumentTypePersistenceService>(true)); }
    }

    private IInboundOutboundAddressorRecipientsDataProvider InboundOutboundAddressorRecipientsDataProvider
    {
      get { return _inboundOutboundAddressorRecipientsDataProvider ?? (_inboundOutboundAddressorRecipientsDataProvider = workItem.Services.Get<IInboundOutboundAddressorRecipientsDataProvider>(true)); }
    }

    private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
    {
      get { return _protocolMasterDataTransferManager ?? (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true)); }
    }

    /// <summary>
    /// Stellt die Ausführung des Datentransfers vom FileSystem in den Index Server bzw. in die Datenbank sicher. Dabei werden nur
    /// die OutboundDocumentTypes übertragen.
    /// 
    /// Im Einzelnen werden folgende Daten-Typen übertragen:
    /// 
    /// - Dokumenttypen
    /// </summary>
    /// <param name="waitingDialog">Zum Setzen des Texts im Warten-Dialog</param>
    /// <returns>Gibt 'TransferResult' zurück</returns>
    public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog)
    {
      using (DmsRecorder.RecordScope(Reasons.Indexing,
                         OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, null, Namespace.TraceCategory, this))
      {
        // This first instance only matters if the header or resource lookup throws; it is replaced
        // by Delete's result soon after.
        TransferResult transferResult;

        //Act
        transferResult = new TransferResult();

        try
        {
          ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OutboundDocumentType_Header_All");

          var readProgressText = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
          this.SetWaitingSubText(waitingDialog, readProgressText);

          // Every existing entry is deleted before anything is read, so while the loop runs the
          // store holds only the items this run has inserted so far.
          transferResult = this.Delete();
          // Delete sets Success only when the delete call returned; after a recorded delete error,
          // reading and writing are both skipped.
          if (transferResult.CheckContinueWorkAllowed())
          {
            // Read...
            IEnumerable<IOutboundDocumentType> outboundDocumentTypes = null;
            try
            {
              outboundDocumentTypes = this.InboundOutboundAddressorRecipientsDataProvider.GetAllOutboundDocumentTypes();
            }
            catch (Exception ex)
            {
              // A recognised DMS read failure is recorded as an error on transferResult, which
              // makes the next check fail and skips the write loop and the count protocol. Any
              // other exception goes to the outer catch.
              if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
              {
                ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Read_Result_Error");
              }
              else
              {
                throw;
              }
            }

            if (transferResult.CheckContinueWorkAllowed())
            {
              //...and write outbouned document types
              var outboundDocumentTypeEqualityComparer = new OutboundDocumentTypeEqualityComparer();
              var actIndex = 0;
              // Materialises the sequence once, so the count and the loop see the same items: an
              // array is reused as is, null becomes an empty array, and anything else is copied.
              // Example: null gives allCount 0, the loop does nothing, and 0 of 0 is logged.
              var outboundDocumentTypesAsSet = outboundDocumentTypes as IOutboundDocumentType[] ?? (outboundDocumentTypes == null ? new IOutboundDocumentType[0] : outboundDocumentTypes.ToArray());
              var allCount = outboundDocumentTypesAsSet.Count();
              var transferCount = 0;

              var writeProgressText = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Write_Progress", "Torderel.PeldeRel.AppComponents.Resources");

              foreach (var outboundDocumentType in outboundDocumentTypesAsSet)
              {
                try
                {
                  // Checked before each item. On cancel the result becomes Canceled and the loop
                  // ends, but the items already inserted stay and the counts below are still
                  // logged.
                  if (this.CheckWaitingCanceled(waitingDialog, transferResult))
                  {
                    break;
                  }

                  actIndex++;
                  // actIndex is raised before formatting, so the first item is shown as 1 of
                  // allCount; it also counts items that fail later.
                  this.SetWaitingSubText(waitingDialog, String.Format(writeProgressText, actIndex, allCount));

                  this.SaveOutboundDocumentTypeToDms(outboundDocumentType, outboundDocumentTypeEqualityComparer);

                  // Reached only after a successful insert, so actIndex minus transferCount gives
                  // the number of items that raised warnings.
                  transferCount++;
                }
                catch (Exception ex)
                {
                  // A recognised DMS failure for one item becomes a warning naming that item, and
                  // the loop goes on with the next item. Any other exception leaves the loop and
                  // ends the whole run in the outer catch.
                  if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                  {
                    ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex, outboundDocumentType.GetBez(ResourceDataManager));
                  }
                  else
                  {
                    throw;
                  }
                }
              }

              // Example: 10 items read and one warning gives 9 of 10. After a cancel before the
              // fourth item, it gives 3 of 10.
              ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, transferCount, allCount, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleOutboundDocumentType");
            }
          }
        }
        catch (DmsAppComponentsBusinessException ex)
        {
          // Reached for business exceptions from any step not caught locally; the error is logged
          // into transferResult and the method still returns normally.
          ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex,
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Write_Error");
        }
        catch (Exception ex)
        {
          ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex,
           "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Write_Error");
          // After logging, only system exceptions are rethrown; all other exceptions are reported
          // only through the returned result.
          if (ex.IsSystemException())
          {
            throw;
          }
        }

        //Return
        return transferResult;
      }
    }

    #region Helper methods

    /// <summary>
    /// Returns true only when a dialog exists and its token requests cancellation, and in that case
    /// marks the result as Canceled. A null dialog never cancels.
    /// </summary>
    private bool CheckWaitingCanceled(IWaitDialog waitingDialog, TransferResult transferResult)
    {
      if (waitingDialog != null)
      {
        if (waitingDialog.CancellationToken.IsCancellationRequested)
        {
          transferResult.ResultCode = ResultCode.Canceled;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Does nothing for a null dialog, so the transfer can run without a UI.
    /// </summary>
    private void SetWaitingSubText(IWaitDialog waitDialog, string subText)
    {
      if (waitDialog == null)
        return;
      waitDialog.SubStatusText = subText;
    }

    #endregion

    #region CRUD methods
    
    /// <summary>
    /// Works on its own TransferResult, which ExecuteMasterDataTransfer adopts as its main result.
    /// Recognised DMS failures are logged as errors there, and other exceptions propagate to the
    /// caller's outer catch.
    /// </summary>
    private TransferResult Delete()
    {
      using (DmsRecorder.RecordScope(
        Reasons.Persistence, OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.Delete, null, Namespace.TraceCategory, this))
      {
        var transferResult = new TransferResult();
        try
        {
          OutboundDocumentTypePersistenceService.DeleteAllOutboundDocumentTypes();
          transferResult.ResultCode = ResultCode.Success;
        }
        catch (Exception ex)
        {
          if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
          {
            ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.Delete, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Delete_Error");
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
    /// Inserts a new DTO filled by SetRelevantData instead of the source object, so only the copied
    /// fields reach the store.
    /// </summary>
    private void SaveOutboundDocumentTypeToDms(IOutboundDocumentType outboundDocumentType, OutboundDocumentTypeEqualityComparer outboundDocumentTypeEqualityComparer)
    {
      using (DmsRecorder.RecordScope(
        Reasons.Persistence, OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.SaveOutboundDocumentTypeToDms, null, Namespace.TraceCategory, this))
      {
        Guard.ArgumentNotNull(outboundDocumentType, "outboundDocumentType");
        Guard.ArgumentNotNull(outboundDocumentTypeEqualityComparer, "outboundDocumentTypeEqualityComparer");

        IOutboundDocumentType target = DmsServiceProvider.GetDto<IOutboundDocumentType>(null);
        this.SetRelevantData(target, outboundDocumentType);
        OutboundDocumentTypePersistenceService.InsertOutboundDocumentType(target);
      }
    }

    #endregion

    #region Data set methods

    /// <summary>
    /// Sets the system fields to fixed values and copies Number, Name and Guid from the source.
    /// Keeping the source Guid gives a re-inserted entry the same identity it had in the source
    /// data.
    /// </summary>
    private void SetRelevantData(IOutboundDocumentType target, IOutboundDocumentType source)
    {
      using (DmsRecorder.RecordScope(
        Reasons.Persistence, OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.SetRelevantData, null, Namespace.TraceCategory, this))
      {
        Guard.ArgumentNotNull(target, "target");
        Guard.ArgumentNotNull(source, "source");

        target.SysModifyUser = "transfer";
        target.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;

        target.Number = source.Number;
        target.Name = source.Name;
        target.Guid = source.Guid;
      }
    }
    
    #endregion
  }
}
