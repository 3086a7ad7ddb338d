/*
 * Replaces the stored inbound document types with the set read from the addressor/recipients data
 * provider, showing progress on an optional wait dialog and recording every outcome in the
 * transfer protocol. ExecuteMasterDataTransfer drives the run: it writes the protocol header,
 * clears the store through Delete, reads all source entries, then copies each one into a fresh DTO
 * through SaveInboundDocumentTypeToDms and SetRelevantData and inserts it. The TransferResult
 * returned by Delete carries the outcome through every later step and is checked before reading
 * and again before writing. Collaborating services are resolved lazily from the work item on first
 * use.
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
  /// This class is responsible for transferring all inbound document types
  /// to the DMS database.
  /// </summary>
  /// <stereotype>Manager Business-Logic</stereotype>
  [ServiceAttribute(typeof(IInboundDocumentTypeMasterDataTransferManager))]
  public sealed class InboundDocumentTypeMasterDataTransferManager : IInboundDocumentTypeMasterDataTransferManager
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
    /// Backing field for the data provider that supplies the source entries; it is filled on first
    /// access through the property below.
    /// </summary>
    private IInboundOutboundAddressorRecipientsDataProvider _inboundOutboundAddressorRecipientsDataProvider;

    /// <summary>
    /// <see cref="IInboundDocumentTypePersistenceService"/>
    /// </summary>
    private IInboundDocumentTypePersistenceService _inboundDocumentTypePersistenceService;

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
      // Each service property looks its service up in the work item on first access and caches it
      // in the backing field, so later calls reuse the same instance.
      get { return this._resourceDataManager ?? (this._resourceDataManager = this.workItem.Services.Get<IResourceDataManager>(true)); }
    }

    private IInboundDocumentTypePersistenceService InboundDocumentTypePersistenceService
    {
      get { return this._inboundDocumentTypePersistenceService ?? (this._inboundDocumentTypePersistenceService = this.workItem.Services.Get<IInboundDocumentTypePersistenceService>(true)); }
    }

    private IInboundOutboundAddressorRecipientsDataProvider InboundOutboundAddressorRecipientsDataProvider
    {
      // Source of the entries to transfer; only GetAllInboundDocumentTypes is called on it here.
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
    public InboundDocumentTypeMasterDataTransferManager([ServiceDependency] WorkItem workItem)
    {
      // Only the work item is stored, and services are looked up later, so they need not be
      // available while the manager is constructed.
      this.workItem = workItem;
    }
    #endregion construct

    #region public methods
    /// <summary>
    /// Each stage is gated by CheckContinueWorkAllowed on the shared result, so a delete or read
    /// failure recorded there can end the run before any insert happens.
    /// </summary>
    public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog)
    {
      using (DmsRecorder.RecordScope(Reasons.Begin, OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, null, Namespace.TraceCategory, this))
      {
        TransferResult transferResult = new TransferResult();

        // Written before the try, so an exception from the header call is not protocolled by the
        // handlers below and propagates to the caller.
        this.ProtocolMasterDataTransferManager.HeaderObject(@"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_InboundDocumentType_Header_All");
        try
        {
          var waitingText = this.ResourceDataManager.Get<string>(@"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Read_Progress", @"Torderel.PeldeRel.AppComponents.Resources");
          this.SetWaitingSubText(waitingDialog, waitingText);
          // Replaces the result created above: from here on errors, warnings and counts accumulate
          // on the object Delete returned.
          transferResult = this.Delete();

          if (!transferResult.CheckContinueWorkAllowed())
          {
            return transferResult;
          }

          // Stays null when the read fails with a DMS exception; the array conversion below turns
          // that into an empty set.
          IEnumerable<IInboundDocumentType> documentTypes = null;
          try
          {
            documentTypes = this.InboundOutboundAddressorRecipientsDataProvider.GetAllInboundDocumentTypes();
          }
          catch (Exception ex)
          {
            // DMS exceptions from the read are protocolled as a read error on the shared result;
            // any other exception is rethrown to the outer handlers.
            if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
            {
              this.ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex, @"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Read_Result_Error");
            }
            else
            {
              throw;
            }
          }

          // Second gate: a read error recorded above can end the run here without inserting
          // anything.
          if (!transferResult.CheckContinueWorkAllowed())
          {
            return transferResult;
          }

          var inboundDocumentTypeEqualityComparer = new InboundDocumentTypeEqualityComparer();
          var counter = 0;
          // Materializes the source once so counting and looping do not enumerate it twice: an
          // array is reused as is, null becomes an empty array, and any other sequence is copied
          // with ToArray.
          var docTypes = documentTypes as IInboundDocumentType[] ?? (documentTypes == null ? new IInboundDocumentType[0] : documentTypes.ToArray());
          // The total feeds both the progress text and the expected count given to the protocol.
          var countOfDocTypes = docTypes.Count();
          // counter tracks entries attempted, for the progress text; i tracks entries saved
          // without an exception. Example: with 5 entries and a DMS exception on the third,
          // counter ends at 5 and i at 4, so the protocol receives 4 of 5.
          var i = 0;

          var waitingTextItemDoc = this.ResourceDataManager.Get<string>(@"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Write_Progress", @"Torderel.PeldeRel.AppComponents.Resources");
          foreach (var inboundDocumentType in docTypes)
          {
            try
            {
              // Checked before each entry, so cancellation takes effect before the next save; the
              // result is marked Error and the counts are still protocolled after the loop.
              // Cancelling before the third of 5 entries leaves counter and i at 2.
              if (this.CheckWaitingCanceled(waitingDialog, transferResult))
              {
                break;
              }
              counter++;
              // Formatted with the 1-based position and the total, for example 3 and 5 for the
              // third of five entries.
              this.SetWaitingSubText(waitingDialog, string.Format(waitingTextItemDoc, counter, countOfDocTypes));
              this.SaveInboundDocumentTypeToDms(inboundDocumentType, inboundDocumentTypeEqualityComparer);
              i++;
            }
            catch (Exception ex)
            {
              // A DMS exception for one entry is protocolled as a warning naming that entry
              // through GetBez, and the loop carries on; any other exception leaves the loop and
              // reaches the outer handlers.
              if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
              {
                this.ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex,
                  inboundDocumentType.GetBez(this.ResourceDataManager));
              }
              else
              {
                throw;
              }
            }
          }
          // Runs both after normal completion and after cancellation, recording successful saves
          // against the total under the plural item-name resource.
          this.ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, i, countOfDocTypes, @"Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleInboundDocumentType");
        }
        catch (DmsAppComponentsBusinessException ex)
        {
          this.ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex, @"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Write_Error");
        }
        catch (Exception ex)
        {
          this.ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex, @"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Write_Error");

          // Other exceptions are protocolled too, but only those IsSystemException reports as
          // system exceptions propagate; the rest are swallowed and the result is returned.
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
      // Without a dialog the transfer cannot be cancelled, and this always returns false.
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
      // With no dialog shown, progress text is simply dropped.
      if (waitDialog == null)
        return;

      waitDialog.SubStatusText = subText;
    }

    /// <summary>
    /// Delete all inbound document types in DMS.
    /// </summary>
    /// <returns><see cref="TransferResult"/></returns>
    private TransferResult Delete()
    {
      using (DmsRecorder.RecordScope(Reasons.Enter, OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.Delete, null, Namespace.TraceCategory, this))
      {
        // A fresh result; the caller adopts this object for the rest of the run.
        var transferResult = new TransferResult();
        try
        {
          this.InboundDocumentTypePersistenceService.DeleteAllInboundDocumentTypes();
          // Only a successful delete sets NotApplicable. On a DMS exception the result carries
          // whatever the protocol manager records on it, and any other exception leaves Delete for
          // the caller's outer catch blocks.
          transferResult.ResultCode = ResultCode.NotApplicable;
        }
        catch (Exception ex)
        {
          if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
          {
            this.ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.Delete, Namespace.TraceCategory, transferResult, ex, @"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Delete_Error");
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
    /// Save inbound document type to DMS
    /// </summary>
    /// <param name="inboundDocumentType"><see cref="IInboundDocumentType"/></param>
    /// <param name="inboundDocumentTypeEqualityComparer"><see cref="InboundDocumentTypeEqualityComparer"/></param>
    private void SaveInboundDocumentTypeToDms(IInboundDocumentType inboundDocumentType, InboundDocumentTypeEqualityComparer inboundDocumentTypeEqualityComparer)
    {
      using (DmsRecorder.RecordScope(Reasons.Enter, OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.SaveInboundDocumentTypeToDms, null, Namespace.TraceCategory, this))
      {
        // Both arguments must be non-null, otherwise the guard throws before any DTO is created.
        Guard.ArgumentNotNull(inboundDocumentType, @"inboundDocumentType");
        Guard.ArgumentNotNull(inboundDocumentTypeEqualityComparer, @"inboundDocumentTypeEqualityComparer");

        //Get new inbound document type
        var target = DmsServiceProvider.GetDto<IInboundDocumentType>();

        //Set relevant data
        SetRelevantData(target, inboundDocumentType);

        // Always inserts; the existing rows were removed by Delete before the loop started.
        this.InboundDocumentTypePersistenceService.InsertInboundDocumentType(target);
      }
    }

    /// <summary>
    /// Set relevant properties to <paramref name="target"/>
    /// </summary>
    /// <param name="target"><see cref="IInboundDocumentType"/></param>
    /// <param name="source"><see cref="IInboundDocumentType"/></param>
    private void SetRelevantData(IInboundDocumentType target, IInboundDocumentType source)
    {
      using (DmsRecorder.RecordScope(Reasons.Enter, OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.SetRelevantData, null, Namespace.TraceCategory, this))
      {
        Guard.ArgumentNotNull(target, @"target");
        Guard.ArgumentNotNull(source, @"source");

        // Every transferred row gets the fixed modify user "transfer" and index state 0 instead of
        // values from the source.
        target.SysModifyUser = @"transfer";
        target.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;
        // Only these four fields come from the source; the Guid is carried over so the stored row
        // keeps the source's identity.
        target.FriCheck = source.FriCheck;
        target.Number = source.Number;
        target.Name = source.Name;
        target.Guid = source.Guid;
      }
    }
    #endregion private methods
  }
}
