/*
 * Imports a single client, order or case file from the bookkeeping system when the caller already
 * knows its number, and reports whether the import succeeded. Each public method opens a recorder
 * scope, switches tracing on, hands the number to the orchestrator work item and compares the
 * returned result code with ImportSucceeded. The orchestrator and the trace manager are looked up
 * from the injected work item on first use and then kept in fields. Errors are recorded;
 * exceptions flagged as system exceptions propagate, and all others are shown to the user while
 * the method returns its current result.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.ExternalServices
{
    /// <summary>
    /// Registered with the service framework under IDdmaMasterDataTransferService; the three public
    /// methods differ only in the orchestrator call and the op code they record under.
    /// </summary>
    [Service(typeof(IDdmaMasterDataTransferService))]
    public class DdmaMasterDataTransferService : IDdmaMasterDataTransferService
    {
        /// <summary>
        /// Source of every service lookup and the owner passed to ExceptionInfo.ShowException;
        /// assigned once by the constructor.
        /// </summary>
        private readonly WorkItem workItem;

        public DdmaMasterDataTransferService([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }

        private IMasterDataTransferOrchestratorWorkItem masterDataTransferOrchestratorWorkItem;

        /// <summary>
        /// Resolved on the first access and cached in the field above, so later calls skip the
        /// lookup; this lookup passes true, unlike the trace manager lookup below.
        /// </summary>
        private IMasterDataTransferOrchestratorWorkItem MasterDataTransferOrchestratorWorkItem
        {
            get { return this.masterDataTransferOrchestratorWorkItem ?? (this.masterDataTransferOrchestratorWorkItem = this.workItem.Services.Get<IMasterDataTransferOrchestratorWorkItem>(true)); }
        }

        private ITraceManager traceManager;

        private ITraceManager TraceManager
        {
            get { return this.traceManager ?? (this.traceManager = this.workItem.Services.Get<ITraceManager>()); }
        }

        #region IDdmaMasterDataTransferService Members

        /// <summary>
        /// Returns true only when the orchestrator reports ImportSucceeded for this client number;
        /// any other outcome, or a swallowed exception, yields false.
        /// </summary>
        public bool GetClient(string clientNumber)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.MmMasterDataManagement, OpCodes.DdmaMasterDataTransferServiceModule.GetClient, null, Namespace.TraceCategory, this))
            {
                var returnValue = false;

                try
                {
                    this.TraceManager.ActivateDflTracing();
                    // Any result code other than ImportSucceeded gives false without raising an
                    // exception.
                    returnValue = MasterDataTransferOrchestratorWorkItem.RunMasterDataTransferSingleClient(clientNumber).ResultCode.Equals(ResultCode.ImportSucceeded);
                    scope.SetScopeReturnValue(returnValue);
                    return returnValue;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.MmMasterDataManagement, OpCodes.DdmaMasterDataTransferServiceModule.GetClient, Namespace.TraceCategory, ex);
                    // Exceptions that IsSystemException flags are rethrown after recording, and
                    // the finally block still resets tracing; every other exception is shown and
                    // swallowed.
                    if (ex.IsSystemException()) { throw; }
                    this.ShowExceptionDflMainThread(ex, OpCodes.DdmaMasterDataTransferServiceModule.GetClient);
                }
                finally
                {
                    // Runs on the early return, after a swallowed exception and on rethrow, so
                    // tracing switched on above does not stay active after the call.
                    TraceManager.ResetDflTracing();
                }

                // Reached only after a swallowed exception; returnValue is still false unless the
                // exception was raised after the assignment inside the try.
                return returnValue;
            }
        }

        /// <summary>
        /// Same flow as GetClient, keyed by the order's year number.
        /// </summary>
        public bool GetOrder(string yearNumber)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.MmMasterDataManagement, OpCodes.DdmaMasterDataTransferServiceModule.GetOrder, null, Namespace.TraceCategory, this))
            {
                var returnValue = false;

                try
                {
                    this.TraceManager.ActivateDflTracing();
                    returnValue = MasterDataTransferOrchestratorWorkItem.RunMasterDataTransferSingleOrder(yearNumber).ResultCode.Equals(ResultCode.ImportSucceeded);
                    scope.SetScopeReturnValue(returnValue);
                    return returnValue;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.MmMasterDataManagement, OpCodes.DdmaMasterDataTransferServiceModule.GetOrder, Namespace.TraceCategory, ex);
                    if (ex.IsSystemException()) { throw; }
                    this.ShowExceptionDflMainThread(ex, OpCodes.DdmaMasterDataTransferServiceModule.GetOrder);
                }
                finally
                {
                    TraceManager.ResetDflTracing();
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Same flow as GetClient, keyed by the case file's register number.
        /// </summary>
        public bool GetCaseFile(string registerNr)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.MmMasterDataManagement, OpCodes.DdmaMasterDataTransferServiceModule.GetCaseFile, null, Namespace.TraceCategory, this))
            {
                var returnValue = false;

                try
                {
                    this.TraceManager.ActivateDflTracing();
                    returnValue = MasterDataTransferOrchestratorWorkItem.RunMasterDataTransferSingleCaseFile(registerNr).ResultCode.Equals(ResultCode.ImportSucceeded);
                    scope.SetScopeReturnValue(returnValue);
                    return returnValue;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.MmMasterDataManagement, OpCodes.DdmaMasterDataTransferServiceModule.GetCaseFile, Namespace.TraceCategory, ex);
                    if (ex.IsSystemException()) { throw; }
                    this.ShowExceptionDflMainThread(ex, OpCodes.DdmaMasterDataTransferServiceModule.GetCaseFile);
                }
                finally
                {
                    TraceManager.ResetDflTracing();
                }

                return returnValue;
            }
        }

        #endregion IDdmaMasterDataTransferService Members

        #region Hilfsmethoden

        /// <summary>
        /// Shows the exception to the user while guarding against the display failing too: such a
        /// failure is recorded under the caller's op code and, unless it is a system exception,
        /// swallowed so the caller still reaches its final return.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Meta-Exception: Exceptions müssen abgefangen werden!")]
        private void ShowExceptionDflMainThread(Exception exception, Framework.Diagnostics.RealTimeTracing.OPCode opCode)
        {
            try
            {
                Framework.Diagnostics.ExceptionInfo.ShowException(this.workItem, exception);
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(Reasons.MmMasterDataManagement, opCode, Namespace.TraceCategory, ex);
                if (ex.IsSystemException()) { throw; }
            }
        }

        #endregion Hilfsmethoden
    }
}
