/*
 * Replaces the stored outbound types with the set read from the addressor/recipients data
 * provider, showing progress on an optional wait dialog and recording every outcome in the
 * transfer protocol. ExecuteMasterDataTransfer writes the protocol header, clears the store
 * through Delete, reads all outbound types, then for each one builds a new DTO through
 * SaveOutboundTypeToDms and SetRelevantData and inserts it. The TransferResult returned by Delete
 * is carried through all later steps and checked before reading and again before writing. Services
 * come lazily from the work item and are cached after first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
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
  /// <summary>
  /// This class is responsible for transferring all outbound types
  /// to the DMS database.
  /// </summary>
  /// <stereotype>Manager Business-Logic</stereotype>
  [ServiceAttribute(typeof(IOutboundTypeMasterDataTransferManager))]
  public sealed class OutboundTypeMasterDataTransferManager : IOutboundTypeMasterDataTransferManager
  {
    #region private fields
    /// <summary>
    /// WorkItem
    /// </summary>
    private readonly WorkItem workItem;

    /// <summary>
    /// <see cref="IResourceDataManager"/>
    /// </summary>
    private IResourceDataManager _resourceDataManager;

    /// <summary>
    /// Backing field for the data provider that supplies the outbound types; it is filled on first
    /// access through its property.
    /// </summary>
    private IInboundOutboundAddressorRecipientsDataProvider _inboundOutboundAddressorRecipientsDataProvider;

    /// <summary>
    /// <see cref="IOutboundTypePersistenceService"/>
    /// </summary>
    private IOutboundTypePersistenceService _outboundTypePersistenceService;

    /// <summary>
    /// <see cref="IProtocolMasterDataTransferManager"/>
    /// </summary>
    private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;
    #endregion

    #region properties
    /// <summary>
    /// Get <see cref="IResourceDataManager"/>
    /// </summary>
    private IResourceDataManager ResourceDataManager
    {
      // Each service property resolves its service from the work item on first access and keeps it
      // in the backing field for later calls.
      get { return this._resourceDataManager ?? (this._resourceDataManager = this.workItem.Services.Get<IResourceDataManager>(true)); }
    }

    private IOutboundTypePersistenceService OutboundTypePersistenceService
    {
      get { return this._outboundTypePersistenceService ?? (this._outboundTypePersistenceService = this.workItem.Services.Get<IOutboundTypePersistenceService>(true)); }
    }

    private IInboundOutboundAddressorRecipientsDataProvider InboundOutboundAddressorRecipientsDataProvider
    {
      // Source of the entries to transfer; only GetAllOutboundTypes is called on it here.
      get { return this._inboundOutboundAddressorRecipientsDataProvider ?? (this._inboundOutboundAddressorRecipientsDataProvider = this.workItem.Services.Get<IInboundOutboundAddressorRecipientsDataProvider>(true)); }
    }

    /// <summary>
    /// Get <see cref="IProtocolMasterDataTransferManager"/>
    /// </summary>
    private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
    {
      get { return this._protocolMasterDataTransferManager ?? (this._protocolMasterDataTransferManager = this.workItem.Services.Get<IProtocolMasterDataTransferManager>(true)); }
    }
    #endregion properties

    #region construct
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="workItem"><see cref="WorkItem"/></param>
    public OutboundTypeMasterDataTransferManager([ServiceDependency] WorkItem workItem)
    {
      // Only the work item is kept; services are resolved on demand, not during construction.
      this.workItem = workItem;
    }
    #endregion construct

    #region public methods
    /// <summary>
    /// The stages run in a fixed order (header, delete, read, insert loop, counts), each gated by
    /// CheckContinueWorkAllowed on the shared result.
    /// </summary>
    public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog)
    {
      using (DmsRecorder.RecordScope(Reasons.Begin, OpCodes.OutboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, null, Namespace.TraceCategory, this))
      {
        TransferResult transferResult = new TransferResult();

        try
        {
          // Inside the try, so an exception from the header call is caught by the handlers below
          // and protocolled as a write error.
          this.ProtocolMasterDataTransferManager.HeaderObject(@"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OutboundType_Header_All");
          var waitingText = this.ResourceDataManager.Get<string>(@"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Read_Progress", @"Torderel.PeldeRel.AppComponents.Resources");
          this.SetWaitingSubText(waitingDialog, waitingText);
          // From here on the run uses the result object returned by Delete, dropping the one
          // created above.
          transferResult = this.Delete();

          if (!transferResult.CheckContinueWorkAllowed())
          {
            return transferResult;
          }

          // Remains null if the read fails with a DMS exception; the conversion below then yields
          // an empty array.
          IEnumerable<IOutboundType> outboundTypes = null;
          try
          {
            outboundTypes = this.InboundOutboundAddressorRecipientsDataProvider.GetAllOutboundTypes();
          }
          catch (Exception ex)
          {
            // A DMS exception while reading is protocolled as a read error; anything else is
            // rethrown to the outer handlers.
            if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
            {
              this.ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OutboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex, @"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Read_Result_Error");
            }
            else
            {
              throw;
            }
          }

          // A read error recorded on the result can stop the run here, before any insert.
          if (!transferResult.CheckContinueWorkAllowed())
          {
            return transferResult;
          }

          var outboundTypeEqualityComparer = new OutboundTypeEqualityComparer();
          var counter = 0;
          // Enumerates the source at most once: an existing array is reused, null becomes an empty
          // array, any other sequence is copied.
          var outboundTypesArray = outboundTypes as IOutboundType[] ?? (outboundTypes == null ? new IOutboundType[0] : outboundTypes.ToArray());
          var countOfOutboundTypes = outboundTypesArray.Count();
          // counter drives the progress text and counts attempts; i counts only successful saves.
          // With 4 outbound types and a DMS exception on the second, the protocol receives 3 of 4.
          var i = 0;

          var waitingTextItem = this.ResourceDataManager.Get<string>(@"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Write_Progress", @"Torderel.PeldeRel.AppComponents.Resources");
          foreach (var outboundType in outboundTypesArray)
          {
            try
            {
              // Checked before every entry; on cancellation the result becomes Error, the loop
              // stops, and the partial counts are still protocolled below. Cancelling before the
              // second of 4 entries leaves counter and i at 1.
              if (this.CheckWaitingCanceled(waitingDialog, transferResult))
              {
                break;
              }
              counter++;
              // Progress shows the 1-based position and the total, for example 2 and 4 for the
              // second of four.
              this.SetWaitingSubText(waitingDialog, string.Format(waitingTextItem, counter, countOfOutboundTypes));
              this.SaveOutboundTypeToDms(outboundType, outboundTypeEqualityComparer);
              i++;
            }
            catch (Exception ex)
            {
              // A DMS exception on one entry becomes a warning naming it through GetBez, and the
              // loop continues; other exceptions end the loop.
              if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
              {
                this.ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.OutboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex,
                  outboundType.GetBez(this.ResourceDataManager));
              }
              else
              {
                throw;
              }
            }
          }
          // Reached after completion or cancellation, recording successes against the total under
          // the plural item-name resource.
          this.ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.OutboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, i, countOfOutboundTypes, @"Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleOutboundType");
        }
        catch (DmsAppComponentsBusinessException ex)
        {
          // Business exceptions are protocolled as a write error and swallowed.
          this.ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OutboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex, @"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Write_Error");
        }
        catch (Exception ex)
        {
          this.ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OutboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex, @"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Write_Error");

          // Every other exception is protocolled as well, but is rethrown only when
          // IsSystemException reports it as a system exception.
          if (ex.IsSystemException()) throw;
        }

        return transferResult;
      }
    }
    #endregion public methods

    #region private methods
    /// <summary>
    /// Check waiting cancelled, return result of check
    /// </summary>
    /// <param name="waitingDialog">a <see cref="IWaitDialog"/></param>
    /// <param name="transferResult">a <see cref="TransferResult"/></param>
    /// <returns>True, if cancelled</returns>
    private bool CheckWaitingCanceled(IWaitDialog waitingDialog, TransferResult transferResult)
    {
      // A null dialog means no cancellation is possible, so the check always returns false.
      if (waitingDialog != null)
      {
        if (waitingDialog.CancellationToken.IsCancellationRequested)
        {
          transferResult.ResultCode = ResultCode.Error;
          return true;
        }
      }
      return false;
    }

    private void SetWaitingSubText(IWaitDialog waitDialog, string subText)
    {
      // Progress text is ignored when there is no dialog.
      if (waitDialog == null)
        return;

      waitDialog.SubStatusText = subText;
    }

    /// <summary>
    /// Delete all outbound types in DMS.
    /// </summary>
    /// <returns><see cref="TransferResult"/></returns>
    private TransferResult Delete()
    {
      using (DmsRecorder.RecordScope(Reasons.Enter, OpCodes.OutboundTypeMasterDataTransferManagerModule.Delete, null, Namespace.TraceCategory, this))
      {
        // New result object that the caller continues with after a successful delete.
        var transferResult = new TransferResult();
        try
        {
          this.OutboundTypePersistenceService.DeleteAllOutboundTypes();
          // NotApplicable is set only when the delete succeeds; a DMS exception is protocolled on
          // this result instead, and any other exception propagates to the caller's outer catch
          // blocks.
          transferResult.ResultCode = ResultCode.NotApplicable;
        }
        catch (Exception ex)
        {
          if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
          {
            this.ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OutboundTypeMasterDataTransferManagerModule.Delete, Namespace.TraceCategory, transferResult, ex, @"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Delete_Error");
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
    /// Save outbound type to DMS
    /// </summary>
    /// <param name="outboundType"><see cref="IOutboundType"/></param>
    /// <param name="outboundTypeEqualityComparer"><see cref="OutboundTypeEqualityComparer"/></param>
    private void SaveOutboundTypeToDms(IOutboundType outboundType, OutboundTypeEqualityComparer outboundTypeEqualityComparer)
    {
      using (DmsRecorder.RecordScope(Reasons.Enter, OpCodes.OutboundTypeMasterDataTransferManagerModule.SaveOutboundTypeToDms, null, Namespace.TraceCategory, this))
      {
        // The guard throws on a null argument before any DTO is created.
        Guard.ArgumentNotNull(outboundType, @"outboundType");
        Guard.ArgumentNotNull(outboundTypeEqualityComparer, @"outboundTypeEqualityComparer");

        //Get new outbound type
        var target = DmsServiceProvider.GetDto<IOutboundType>();

        //Set relevant data
        SetRelevantData(target, outboundType);

        // Always an insert; the store was emptied by Delete earlier in the run.
        this.OutboundTypePersistenceService.InsertOutboundType(target);
      }
    }

    /// <summary>
    /// Set relevant properties to <paramref name="target"/>
    /// </summary>
    /// <param name="target"><see cref="IOutboundType"/></param>
    /// <param name="source"><see cref="IOutboundType"/></param>
    private void SetRelevantData(IOutboundType target, IOutboundType source)
    {
      using (DmsRecorder.RecordScope(Reasons.Enter, OpCodes.OutboundTypeMasterDataTransferManagerModule.SetRelevantData, null, Namespace.TraceCategory, this))
      {
        Guard.ArgumentNotNull(target, @"target");
        Guard.ArgumentNotNull(source, @"source");

        // The modify user is fixed to "transfer" and the index state to 0 for every transferred
        // row, regardless of the source.
        target.SysModifyUser = @"transfer";
        target.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;
        // Name, Active and Guid are the only values copied; keeping the Guid preserves the
        // source's identity in the stored row.
        target.Name = source.Name;
        target.Active = source.Active;
        target.Guid = source.Guid;
      }
    }
    #endregion private methods
  }
}
