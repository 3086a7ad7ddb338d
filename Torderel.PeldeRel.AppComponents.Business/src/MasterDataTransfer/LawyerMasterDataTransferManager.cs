/*
 * Runs the combined lawyer master data transfer by chaining two other transfer managers and
 * merging their outcomes into one TransferResult. The collaborators are resolved lazily from the
 * work item's service container. A protocol header is written first. The unit transfer then runs,
 * and the case file transfer runs only when the unit result still allows further work. Errors are
 * written to the protocol and folded into the returned result, and only system exceptions leave
 * the method.
 */
using System;

using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
  [Service(typeof(ILawyerMasterDataTransferManager))]
  public sealed class LawyerMasterDataTransferManager : ILawyerMasterDataTransferManager
  {
    /// <summary>
    /// Service container from which the three collaborators are resolved; it is the only state
    /// passed in from outside.
    /// </summary>
    private readonly WorkItem workItem;
    private ICaseFileMasterDataTransferManager _caseFileMasterDataTransferManager;
    private IUnitMasterDataTransferManager _unitMasterDataTransferManager;
    private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

    public LawyerMasterDataTransferManager([ServiceDependency]WorkItem workItem)
    {
      this.workItem = workItem;
    }

    private ICaseFileMasterDataTransferManager CaseFileMasterDataTransferManager
    {
      // Resolved on first access and cached in the backing field, so every later call reuses the
      // same instance; the other two properties follow the same pattern.
      get { return _caseFileMasterDataTransferManager ?? (_caseFileMasterDataTransferManager = workItem.Services.Get<ICaseFileMasterDataTransferManager>(true)); }
    }

    private IUnitMasterDataTransferManager UnitMasterDataTransferManager
    {
      get { return _unitMasterDataTransferManager ?? (_unitMasterDataTransferManager = workItem.Services.Get<IUnitMasterDataTransferManager>(true)); }
    }

    private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
    {
      get { return _protocolMasterDataTransferManager ?? (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true)); }
    }

    /// <summary>
    /// Stellt die Ausführung des Datentransfers vom FileSystem in den Index Server bzw. in die Datenbank sicher. Dabei werden nur
    /// Kanzleidaten übertragen.
    /// 
    /// Im Einzelnen werden folgende Daten-Typen übertragen:
    /// 
    /// - Akten-Ordner
    /// - Anwender
    /// </summary>
    /// <param name="waitingDialog">Zum Setzen des Texts im Warten-Dialog</param>
    /// <param name="dataTransferOptions">Konfigurationsoptionen für den Datentransfer</param>
    /// <param name="dataTransferResult">Referenz zum Ergebiss des Datentransfers</param>
    /// <returns>Gibt 'TransferResult' zurück</returns>
    public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions,
                                                    DataTransferResult dataTransferResult)
    {
      using (DmsRecorder.RecordScope(Reasons.Indexing,
                         OpCodes.LawyerMasterDataTransferManagerModule.ExecuteMasterDataTransfer, null, Namespace.TraceCategory, this))
      {
        TransferResult transferResult;

        // Only the options are checked; waitingDialog and dataTransferResult are passed on
        // unchecked.
        Guard.ArgumentNotNull(dataTransferOptions, "DataTransferOptions");

        //Act
        transferResult = new TransferResult();

        try
        {
          // When CaseFiles is false, nothing runs at all, not even the unit transfer, and the
          // empty TransferResult is returned. Example: CaseFiles true, SpecificCaseFile true,
          // SearchGuid Guid.Empty and SearchRegisterNr "" also skip everything.
          if (!(!dataTransferOptions.CaseFiles ||
              (dataTransferOptions.FilterCaseFiles.SpecificCaseFile &&
               dataTransferOptions.FilterCaseFiles.SearchGuid == Guid.Empty &&
               string.IsNullOrEmpty(dataTransferOptions.FilterCaseFiles.SearchRegisterNr))))
            //Es wird ein spezielles Aktenordner, aber keine Info (Guid, Aktenzeichen) übergeben, deswegen darf der Datentransfer nicht ausgeführt werden!
          {
            this.ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Lawyer_Header_Main");
            
            //Transfer Unit
            transferResult.AddSubResult(this.UnitMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, dataTransferOptions));
            // The unit outcome is added as a sub-result and the case file outcome through
            // AddResult; the check between them keeps case files from being written after a unit
            // step that blocked further work.
            if (transferResult.CheckContinueWorkAllowed())
            {
              transferResult.AddResult(this.CaseFileMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, dataTransferOptions, dataTransferResult));
            }
          }
        }
        catch (DmsAppComponentsBusinessException ex)
        {
          // Business exceptions are written to the protocol and into transferResult, then
          // swallowed, so the caller reads the failure from the returned result.
          this.ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.LawyerMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex,
           "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_Result_Error");
        }
        catch (Exception ex)
        {
          this.ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.LawyerMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex,
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_Result_Error");
          // Any other exception is logged the same way first; only system exceptions are rethrown
          // afterwards, and all others end in the returned result.
          if (ex.IsSystemException())
          {
            throw;
          }
        }

        //Return
        return transferResult;
      }
    }
  }
}
