/*
 * Copies subject-area units from the lawyer data provider into the DMS store, either every unit or
 * one unit chosen by number. ExecuteMasterDataTransfer is the only public entry point: it first
 * purges units with duplicate numbers through the persistence service, then hands off to the
 * single or the multiple path. Each path reads from the provider, writes every unit through
 * SaveUnitToDms and reports counts to the protocol manager. One TransferResult travels through
 * each path, collecting result codes, warnings and errors, and each step checks it before going
 * on. Services are resolved lazily from the work item and cached in fields, and the progress
 * dialog may be null throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.Interfaces;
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
    /// <summary>
    ///     Dies ist ein Manager der sich darum kümmert die Daten aus einer Transefr-Quelle in's DMS zu übertragen
    /// </summary>
    [Service(typeof(IUnitMasterDataTransferManager))]
    public sealed class UnitMasterDataTransferManager : IUnitMasterDataTransferManager
    {
        /// <summary>
        /// Service container that the four dependencies below are pulled from on first use; it is
        /// the only state supplied through the constructor.
        /// </summary>
        private readonly WorkItem workItem;

        /// <summary>
        /// Backing fields for the lazy properties below; each is null until its property is first
        /// read, then reused for the lifetime of this manager.
        /// </summary>
        private IResourceDataManager _resourceDataManager;
        private IUnitPersistenceService _unitPersistenceService;
        private ILawyerDataProvider _lawyerDataProvider;
        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

        public UnitMasterDataTransferManager([ServiceDependency]WorkItem workItem)
        {
            this.workItem = workItem;
        }

        private IResourceDataManager ResourceDataManager
        {
            get
            {
                // Resolves the service on first access and stores it, so later reads skip the
                // container lookup; the other three properties follow the same pattern.
                return _resourceDataManager ?? (_resourceDataManager = workItem.Services.Get<IResourceDataManager>(true));
            }
        }

        private IUnitPersistenceService UnitPersistenceService
        {
            get
            {
                return _unitPersistenceService ?? (_unitPersistenceService = workItem.Services.Get<IUnitPersistenceService>(true));
            }
        }

        private ILawyerDataProvider LawyerDataProvider
        {
            get
            {
                return _lawyerDataProvider ?? (_lawyerDataProvider = workItem.Services.Get<ILawyerDataProvider>(true));
            }
        }

        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
        {
            get
            {
                return _protocolMasterDataTransferManager ??
                       (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true));
            }
        }

        /// <summary>
        /// Transferiert vorher ausgewählte Sachgebiete
        /// </summary>
        /// <param name="waitingDialog">Der Fortschritts-Dialog</param>
        /// <param name="dataTransferOptions">Ubertragungsoptionen'</param>
        /// <returns>Transferergebnis</returns>
        public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog,
                                                        DataTransferOptions dataTransferOptions)
        {
            // The recording scope wraps the whole run, so every early return and every exception
            // leaves through it.
            using (DmsRecorder.RecordScope(OpCodes.UnitMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, this))
            {
                var transferResult = new TransferResult();

                try
                {
                    // When case files are not selected, nothing is read, deleted or written, and
                    // the untouched result created above is returned.
                    if (dataTransferOptions.CaseFiles == false)
                    {
                        return transferResult;
                    }

                    // FilterUnits is required from here on, because every branch below reads it.
                    Guard.ArgumentNotNull(dataTransferOptions.FilterUnits, "DataTransferOptions.FilterUnits");

                    if (dataTransferOptions.FilterUnits.SpecificUnit)
                    {
                        // A negative number means no unit was chosen, so the run ends before
                        // duplicates are purged; GetBez and GetUnit apply the same negative-number
                        // rule.
                        if (dataTransferOptions.FilterUnits.SearchUnitNumber < 0)
                        {
                            return transferResult;
                        }

                        // Duplicates are purged before any write, so that the number lookup in
                        // SaveUnitToDms works against the purged store; the result returned here
                        // replaces the one created above and is the one the transfer fills in.
                        transferResult = DeleteDuplicateUnitsByNumber();

                        // If the purge recorded an error that forbids further work, the transfer
                        // step is skipped and the purge result is returned as it is.
                        if (transferResult.CheckContinueWorkAllowed() == false)
                        {
                            return transferResult;
                        }

                        return TransferSingleUnit(waitingDialog, dataTransferOptions, transferResult);
                    }

                    // Same purge and check as in the single path, done before reading the unit
                    // list.
                    transferResult = DeleteDuplicateUnitsByNumber();

                    if (transferResult.CheckContinueWorkAllowed() == false)
                    {
                        return transferResult;
                    }

                    // Reached whenever SpecificUnit is false; GetUnitList then decides from
                    // NoFilter whether anything is read at all.
                    return TransferMultipleUnits(waitingDialog, dataTransferOptions, transferResult);
                }
                catch (DmsAppComponentsBusinessException e)
                {
                    // Business exceptions are written to the protocol and into the current result,
                    // then control falls through and that result is returned instead of the
                    // exception being thrown.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(
                        OpCodes.UnitMasterDataTransferManagerModule.ExecuteMasterDataTransfer,
                        Namespace.TraceCategory,
                        transferResult,
                        e,
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Write_Result_Error");
                }
                catch (Exception e)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(
                        OpCodes.UnitMasterDataTransferManagerModule.ExecuteMasterDataTransfer,
                        Namespace.TraceCategory,
                        transferResult,
                        e,
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Write_Result_Error");

                    // Other exceptions are recorded the same way, but system-level ones are
                    // rethrown after logging; all others end with the recorded result being
                    // returned.
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        // ReSharper disable once ThrowingSystemException
                        throw;
                    }
                }

                return transferResult;
            }
        }

        /// <summary>Ubertragung mehrerer Transfer-Unit Onjekte in's DMS</summary>
        /// <returns>Transfer-Unit</returns>
        private TransferResult TransferMultipleUnits(
            IWaitDialog waitingDialog,
            DataTransferOptions dataTransferOptions,
            TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(OpCodes.UnitMasterDataTransferManagerModule.TransferMultipleUnits, Namespace.TraceCategory, this))
            {
                // GetUnitList never returns null; after a read failure it returns an empty list,
                // and the error has already been recorded in transferResult.
                IEnumerable<IUnit> unitList = GetUnitList(waitingDialog, dataTransferOptions, transferResult);

                // A failed read stops here, so no counts are reported for units that were never
                // read.
                if (transferResult.CheckContinueWorkAllowed() == false)
                {
                    return transferResult;
                }

                // One comparer instance is shared by every SaveUnitToDms call in the loop.
                var unitEqualityComparer = new UnitEqualityComparer();

                int i = 0;

                // Materialised once so that the count and the loop walk the same snapshot, and the
                // provider's sequence is not enumerated twice.
                var unitArray = unitList as IUnit[] ?? unitList.ToArray();
                int count = unitArray.Count();
                int countSuccessful = 0;
                // The progress template is loaded once and formatted for each unit with the
                // running index and the total; for example, the third of ten units gives the
                // arguments 3 and 10.
                string message = ResourceDataManager.Get<string>(
                                 "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Write_All_Progress",
                                 "Torderel.PeldeRel.AppComponents.Resources");

                foreach (var unit in unitArray)
                {
                    try
                    {
                        // Cancel is checked before each unit. On cancel the result is marked
                        // WorkAborted and the loop stops, but counts are still reported below; for
                        // example, cancelling after four of ten units gives 4 successful out of
                        // 10.
                        if (CheckWaitingCanceled(waitingDialog, transferResult))
                        {
                            break;
                        }

                        // The index counts units attempted, not units saved, so progress advances
                        // even when a save fails.
                        i++;
                        SetWaitingSubText(waitingDialog, string.Format(message, i, count));
                        SaveUnitToDms(unit, unitEqualityComparer);
                        // Only reached when the save threw nothing, so a unit that ended with a
                        // warning never counts as a success.
                        countSuccessful++;
                    }
                    catch (Exception exception)
                    {
                        // A DMS exception affects only this unit: it is logged as a warning with
                        // the unit's description, and the loop moves on. For example, ten units
                        // with two such failures end with 8 successful out of 10.
                        if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                        {
                            ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(
                                OpCodes.UnitMasterDataTransferManagerModule.TransferMultipleUnits,
                                Namespace.TraceCategory,
                                transferResult,
                                exception,
                                unit.GetBez(ResourceDataManager));

                            continue;
                        }

                        // Any other exception leaves both the loop and the method, so the counts
                        // below are not reported and the handlers in ExecuteMasterDataTransfer
                        // take over.
                        throw;
                    }
                }

                // Successes are reported against the total number of units read, not the number
                // attempted, so an aborted run shows the shortfall.
                ProtocolMasterDataTransferManager.ProtokollAndSetCounts(
                    OpCodes.UnitMasterDataTransferManagerModule.TransferMultipleUnits,
                    Namespace.TraceCategory,
                    transferResult,
                    countSuccessful,
                    count,
                    "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleUnit");

                return transferResult;
            }
        }

        /// <summary>Ubertragung eines einzelnen Transfer-Unit Onjektes in's DMS</summary>
        /// <returns>Transfer-Unit</returns>
        private TransferResult TransferSingleUnit(
            IWaitDialog waitingDialog,
            DataTransferOptions dataTransferOptions,
            TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(OpCodes.UnitMasterDataTransferManagerModule.TransferSingleUnit, Namespace.TraceCategory, this))
            {
                // GetUnit returns null when the read failed, when the filter is unusable, or when
                // the provider gives back nothing for the number; a read failure has already been
                // recorded in transferResult and is checked below.
                IUnit unit = GetUnit(waitingDialog, dataTransferOptions, transferResult);

                if (transferResult.CheckContinueWorkAllowed() == false)
                {
                    return transferResult;
                }

                // No unit came back, so the run is reported as one unsuccessful item. Since there
                // is no unit to describe, the item is described by the searched number taken from
                // the filter.
                if (unit == null)
                {
                    string bez = GetBez(dataTransferOptions.FilterUnits);
                    ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(
                        OpCodes.UnitMasterDataTransferManagerModule.TransferSingleUnit,
                        Namespace.TraceCategory,
                        transferResult,
                        false,
                        bez);
                    return transferResult;
                }

                var unitEqualityComparer = new UnitEqualityComparer();

                // Stays false if the save throws a DMS exception, so that the report below records
                // a failure.
                bool isSuccessfull = false;

                try
                {
                    string message = ResourceDataManager.Get<string>(
                                     "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Write_SingleTransfer_Progress",
                                     "Torderel.PeldeRel.AppComponents.Resources");
                    SetWaitingSubText(waitingDialog, message);
                    SaveUnitToDms(unit, unitEqualityComparer);
                    isSuccessfull = true;
                }
                catch (Exception exception)
                {
                    // A DMS exception becomes a warning for this unit, and the method still
                    // reports below; any other exception propagates without a report.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(
                            OpCodes.UnitMasterDataTransferManagerModule.TransferSingleUnit,
                            Namespace.TraceCategory,
                            transferResult,
                            exception,
                            unit.GetBez(ResourceDataManager));
                    }
                    else
                    {
                        throw;
                    }
                }

                // Reached after either a success or a warned failure; isSuccessfull decides which
                // outcome goes into the protocol.
                ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(
                    OpCodes.UnitMasterDataTransferManagerModule.TransferSingleUnit,
                    Namespace.TraceCategory,
                    transferResult,
                    isSuccessfull,
                    unit.GetBez(ResourceDataManager));

                return transferResult;
            }
        }

        /// <summary>
        /// Liest einzelnes Sachgebiet aus
        /// </summary>
        /// <param name="waitingDialog">Der Fortschritts-Dialog</param>
        /// <param name="dataTransferOptions">Datenübertragungsoptionen</param>
        /// <param name="transferResult">Transferergebnis</param>
        /// <returns>Das Sachgebiet</returns>
        private IUnit GetUnit(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(OpCodes.UnitMasterDataTransferManagerModule.GetUnit, Namespace.TraceCategory, this))
            {
                IUnit unit = null;

                try
                {
                    // Reads only when a specific, non-negative number is set; the caller already
                    // enforces both conditions, so these checks repeat its checks.
                    if (dataTransferOptions.FilterUnits.SpecificUnit)
                    {
                        if (dataTransferOptions.FilterUnits.SearchUnitNumber >= 0)
                        {
                            // The protocol header is written before the read, so a read error is
                            // logged under it.
                            ProtocolMasterDataTransferManager.HeaderObject(
                                "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Unit_Header_Specific_Single");

                            string message = ResourceDataManager.Get<string>(
                                             "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Read_All_Progress",
                                             "Torderel.PeldeRel.AppComponents.Resources");
                            SetWaitingSubText(waitingDialog, message);
                            var number = dataTransferOptions.FilterUnits.SearchUnitNumber;
                            // A null result from the provider is handled by TransferSingleUnit as
                            // one unsuccessful item.
                            unit = LawyerDataProvider.GetUnitByNumber(number);
                        }
                    }
                    else
                    {
                        // A non-specific filter is only traced, not written into the result, and
                        // null is returned.
                        DmsRecorder.RecordError(OpCodes.UnitMasterDataTransferManagerModule.GetUnit, Namespace.TraceCategory, "Invalid Filter for unit set!");
                    }
                }
                catch (Exception exception)
                {
                    // DMS exceptions are recorded as errors in transferResult and null is
                    // returned; other exceptions are rethrown to the caller.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(
                            OpCodes.UnitMasterDataTransferManagerModule.GetUnit,
                            Namespace.TraceCategory,
                            transferResult,
                            exception,
                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Read_Result_Error");
                    }
                    else
                    {
                        throw;
                    }
                }

                return unit;
            }
        }

        /// <summary>
        /// Liest alle Sachgebiete aus
        /// </summary>
        /// <param name="waitingDialog">Der Fortschritts-Dialog</param>
        /// <param name="dataTransferOptions">Datenübertragungsoptionen</param>
        /// <param name="transferResult">Transferergebnis</param>
        /// <returns>Die Sachgebiete</returns>
        private IEnumerable<IUnit> GetUnitList(
            IWaitDialog waitingDialog,
            DataTransferOptions dataTransferOptions,
            TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(OpCodes.UnitMasterDataTransferManagerModule.GetUnitList, Namespace.TraceCategory, this))
            {
                IEnumerable<IUnit> unitList = null;

                try
                {
                    // Only the no-filter case reads anything. Any other filter leaves unitList
                    // null, which becomes an empty list below, and nothing is written to the
                    // protocol.
                    if (dataTransferOptions.FilterUnits.NoFilter)
                    {
                        ProtocolMasterDataTransferManager.HeaderObject(
                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Unit_Header_All");

                        string message = ResourceDataManager.Get<string>(
                                         "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Read_All_Progress",
                                         "Torderel.PeldeRel.AppComponents.Resources");
                        SetWaitingSubText(waitingDialog, message);
                        // CancellationToken.None is passed, so the dialog's cancel does not
                        // interrupt the read itself; cancel is only honoured between units in
                        // TransferMultipleUnits.
                        unitList = LawyerDataProvider.GetAllUnits(CancellationToken.None);
                    }
                }
                catch (Exception exception)
                {
                    // A DMS exception is recorded as an error in transferResult, and an empty list
                    // is returned; other exceptions are rethrown.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(
                            OpCodes.UnitMasterDataTransferManagerModule.GetUnitList,
                            Namespace.TraceCategory,
                            transferResult,
                            exception,
                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Read_Result_Error");
                    }
                    else
                    {
                        throw;
                    }
                }

                // Replacing null with an empty list lets the caller materialise and count the
                // units without a null check.
                if (unitList == null)
                {
                    unitList = new List<IUnit>();
                }

                return unitList;
            }
        }

        /// <summary>
        /// Liefert die Beschreibung des Filters oder leeren String wenn kein Filter gesetzt ist
        /// </summary>
        /// <param name="filter">Der Filter</param>
        /// <returns>Die Beschreibung des Filters</returns>
        private string GetBez(FilterUnits filter)
        {
            // A null filter or a negative number yields an empty description, which matches the
            // negative-number rule in ExecuteMasterDataTransfer.
            if (filter == null || filter.SearchUnitNumber < 0)
            {
                return string.Empty;
            }

            string singleUnitTemplate = ResourceDataManager.Get<string>(
                                  "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleUnit",
                                  "Torderel.PeldeRel.AppComponents.Resources");

            // The searched number fills the template's placeholder; for example, number 42 formats
            // the single-unit template with 42.
            return string.Format(singleUnitTemplate, filter.SearchUnitNumber);
        }

        /// <summary>
        /// Prüft ob Abbruch im Fortschrittsdialog gedrückt wurde
        /// </summary>
        /// <param name="waitingDialog">Der Fortschrittsdialog</param>
        /// <param name="transferResult">Transfereregebnis</param>
        /// <returns>True, wenn Abbruch gedrückt wurde</returns>
        private bool CheckWaitingCanceled(IWaitDialog waitingDialog, TransferResult transferResult)
        {
            // Without a dialog, cancel is never possible, so runs without a UI always process
            // every unit read.
            if (waitingDialog != null)
            {
                if (waitingDialog.CancellationToken.IsCancellationRequested)
                {
                    // Marks the shared result, so the caller's report and the final result show
                    // the run as aborted.
                    transferResult.ResultCode = ResultCode.WorkAborted;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Setzt Text in der zweiten Statuszeile des Fortschrittsdialogs
        /// </summary>
        /// <param name="waitDialog">Der Fortschrittsdialog</param>
        /// <param name="subText">Der neue Text</param>
        private void SetWaitingSubText(
            IWaitDialog waitDialog,
            string subText)
        {
            // A null dialog turns progress updates into no-ops, which lets every caller pass the
            // dialog through unchecked.
            if (waitDialog == null)
            {
                return;
            }

            waitDialog.SubStatusText = subText;
        }

        /// <summary>
        /// Löscht alle Sachgebiete mit doppelten Nummern in der DMS-Datenbank
        /// </summary>
        private TransferResult DeleteDuplicateUnitsByNumber()
        {
            using (DmsRecorder.RecordScope(OpCodes.UnitMasterDataTransferManagerModule.DeleteDuplicateUnitsByNumber, Namespace.TraceCategory, this))
            {
                // A fresh result, separate from the caller's; ExecuteMasterDataTransfer adopts it
                // as the result for the rest of the run.
                var result = new TransferResult();

                try
                {
                    UnitPersistenceService.DeleteDuplicateUnitsByNumber();
                    // Success is set only after the purge has completed; after a DMS exception,
                    // the recorded error stands instead.
                    result.ResultCode = ResultCode.Success;
                }
                catch (Exception exception)
                {
                    // DMS exceptions are recorded in the result so that the caller's continue
                    // check can stop the run; other exceptions are rethrown.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(
                            OpCodes.UnitMasterDataTransferManagerModule.DeleteDuplicateUnitsByNumber,
                            Namespace.TraceCategory,
                            result,
                            exception,
                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Delete_Duplicates_Error");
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
        /// Schreibt eine einzelne Sachgebietsantwort in's DMS
        /// </summary>
        /// <param name="unit">Das Sachgebiet</param>
        /// <param name="unitEqualityComparer">Prüfung auf Identität</param>
        private void SaveUnitToDms(
            IUnit unit,
            UnitEqualityComparer unitEqualityComparer)
        {
            using (DmsRecorder.RecordScope(OpCodes.UnitMasterDataTransferManagerModule.SaveUnitToDms, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(unit, "unit");
                Guard.ArgumentNotNull(unitEqualityComparer, "unitEqualityComparer");

                // The number is the key that pairs a provider unit with its DMS copy.
                int number = unit.Number;

                // Whether the lookup finds a unit decides between updating and inserting.
                var unitInDms = UnitPersistenceService.GetUnitByNumber(number);

                if (unitInDms != null)
                {
                    // Unchanged units are left alone, so unchanged data causes no write and no
                    // modify-user stamp.
                    var isEqualTo = unitInDms.EqualsTo(
                        unit,
                        unitEqualityComparer);

                    if (isEqualTo == false)
                    {
                        // Copies the transferred fields onto the loaded DMS object before the
                        // update, keeping all of its other fields.
                        SetRelevantData(unitInDms, unit);

                        UnitPersistenceService.UpdateUnit(unitInDms);

                        DmsRecorder.RecordInformation(OpCodes.UnitMasterDataTransferManagerModule.SaveUnitToDms, Namespace.TraceCategory,
                            "Update unit - Number: '{0}'",
                            number);
                    }
                    else
                    {
                        DmsRecorder.RecordInformation(OpCodes.UnitMasterDataTransferManagerModule.SaveUnitToDms, Namespace.TraceCategory,
                            "No Update - No change - Number: '{0}'",
                            number);
                    }
                }
                else
                {
                    // New units start from an empty DTO from the service provider, so only the
                    // fields set in SetRelevantData come from the source.
                    unitInDms = DmsServiceProvider.GetDto<IUnit>();
                    SetRelevantData(unitInDms, unit);

                    UnitPersistenceService.InsertUnit(unitInDms);
                }
            }
        }

        /// <summary>
        /// Setzt die relevanten Propertys auf das Ziel-Objekt.
        /// Bewusst wird hier Property für Property gesetzt, da der Zeitstempel und die Historie nicht übernommen werden dürfen.
        /// </summary>
        /// <param name="target">Das Ziel</param>
        /// <param name="source">Die Quelle</param>
        private void SetRelevantData(IUnit target, IUnit source)
        {
            using (DmsRecorder.RecordScope(OpCodes.UnitMasterDataTransferManagerModule.SetRelevantData, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(target, "target");
                Guard.ArgumentNotNull(source, "source");

                // Every insert and every update is stamped with the fixed user name transfer, and
                // the index state is reset to 0.
                target.SysModifyUser = "transfer";
                target.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;

                // Only these three fields come from the source. The comparer used in SaveUnitToDms
                // decides whether this copy runs at all, so a field added here must also be part
                // of that comparison for changes to it to be picked up.
                target.Number = source.Number;
                target.Name = source.Name;
                target.Guid = source.Guid;
            }
        }
    }
}
