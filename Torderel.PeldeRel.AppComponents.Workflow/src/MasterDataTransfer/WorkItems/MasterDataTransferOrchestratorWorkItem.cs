/*
 * Runs a master data transfer as a work item. Each public entry point turns its input (a client
 * number or id, an order year number, a case file register number or id, or lists of ids) into
 * transfer options through the environment service and passes them to one central routine. That
 * routine starts the work item, which pauses the application idle service and opens a protocol. It
 * then runs the installation and source system checks and any pending ID assignment, and finally
 * runs the transfer itself behind a wait dialog. All outcomes collect in one shared result object.
 * In single-transfer mode, warnings and errors are shown as messages that link to the protocol.
 * Termination closes the protocol, restores the idle service to its earlier state and drops all
 * cached services and state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torderel.Framework;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Events.Messages;
using Torderel.Framework.Messages;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.PresentationModel;
using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;


namespace Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.WorkItems
{
    /// <summary>
    /// The options and result are per-instance state and are replaced on every call to
    /// RunMasterDataMasterDataTransfer, so they describe only the latest transfer.
    /// </summary>
    [WorkItem( typeof( IMasterDataTransferOrchestratorWorkItem))]
    public sealed class MasterDataTransferOrchestratorWorkItem : UIWorkItem, IMasterDataTransferOrchestratorWorkItem
    {
        #region services

        /// <summary>
        /// Set only by RunMasterDataMasterDataTransfer before the work item starts. OnRunStarted
        /// requires it and OnTerminated clears it.
        /// </summary>
        private DataTransferOptions DataTransferOptions { get; set; }

        /// <summary>
        /// Each service field below is filled on first use of its property and cached until
        /// OnTerminated resets it to null, so a later run fetches every service from Services
        /// again.
        /// </summary>
        private IMessageManager _messageManager;

        private IMessageManager MessageManager
        {
            get { return _messageManager ?? ( _messageManager = Services.Get<IMessageManager>( true)); }
        }

        private Torderel.Framework.ResourceDataModel.IResourceDataManager _resourceDataManager;

        private Torderel.Framework.ResourceDataModel.IResourceDataManager ResourceDataManager
        {
            get { return _resourceDataManager ?? ( _resourceDataManager = Services.Get<Torderel.Framework.ResourceDataModel.IResourceDataManager>( true)); }
        }

        private IGuidAssignManager _guidAssignManager;

        private IGuidAssignManager GuidAssignManager
        {
            get { return _guidAssignManager ?? ( _guidAssignManager = Services.Get<IGuidAssignManager>( true)); }
        }

        private IMasterDataTransferManager _masterDataTransferManager;

        private IMasterDataTransferManager MasterDataTransferManager
        {
            get { return _masterDataTransferManager ?? ( _masterDataTransferManager = Services.Get<IMasterDataTransferManager>( true)); }
        }

        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
        {
            get { return _protocolMasterDataTransferManager ?? ( _protocolMasterDataTransferManager = Services.Get<IProtocolMasterDataTransferManager>( true)); }
        }

        private IMasterDataTransferEnvironmentService _masterDataTransferEnvironmentService;

        private IMasterDataTransferEnvironmentService MasterDataTransferEnvironmentService
        {
            get { return _masterDataTransferEnvironmentService ?? ( _masterDataTransferEnvironmentService = Services.Get<IMasterDataTransferEnvironmentService>( true)); }
        }

        private IWaitDialogManager _waitDialogManager;

        private IWaitDialogManager WaitDialogManager
        {
            get { return _waitDialogManager ?? ( _waitDialogManager = Services.Get<IWaitDialogManager>( true)); }
        }

        #endregion

        #region lifecycle

        protected override void OnRunStarted()
        {
            using ( DmsRecorder.RecordScope( Reasons.Infrastructure, OpCodes.MasterDataTransferOrchestratorWorkItemModule.OnRunStarted, null, Namespace.TraceCategory, this))
            {
                // The options must already be set here, because RunMasterDataMasterDataTransfer
                // assigns them before calling base.Run().
                Guard.ArgumentNotNull( this.DataTransferOptions, " this.DataTransferOptions");

                base.OnRunStarted();

                // The idle service is paused before the protocol opens and stays paused for the
                // whole run. Its earlier state is saved so OnTerminated can restore it.
                DisableApplicationIdleService();
                // The protocol is opened once per run here. Its path is read afterwards for the
                // result's ReportPath and for the result messages.
                ProtocolMasterDataTransferManager.InitProtocol( this.DataTransferOptions.SingleMasterDataTransfer);
            }
        }

        protected override void OnTerminated()
        {
            using ( DmsRecorder.RecordScope( Reasons.Infrastructure, OpCodes.MasterDataTransferOrchestratorWorkItemModule.OnTerminated, null, Namespace.TraceCategory, this))
            {
                // Ok and CorrectErrors both count as success when the protocol is closed. Warning,
                // Error and any other code close it as not successful.
                bool transferOk = false;

                if ( DataTransferResult != null)
                {
                    if ( DataTransferResult.ResultCode == ResultCode.Ok || DataTransferResult.ResultCode == ResultCode.CorrectErrors)
                    {
                        transferOk = true;
                    }
                }

                ProtocolMasterDataTransferManager.CloseProtocol( transferOk);

                // Idle handling is re-enabled only if DisableApplicationIdleService found it
                // enabled when the run started.
                EnableApplicationIdleService();

                // The result, the options and every cached service are cleared so that nothing
                // from this run carries into the next one on the same instance.
                DataTransferResult = null;
                DataTransferOptions = null;

                _messageManager = null;
                _guidAssignManager = null;
                _masterDataTransferManager = null;
                _waitDialogManager = null;
                _resourceDataManager = null;
                _protocolMasterDataTransferManager = null;
                _masterDataTransferEnvironmentService = null;
                _dataTransferResult = null;

                base.OnTerminated();
            }
        }

        /// <summary>
        /// Handles clicks on links in shown messages. Only the two result message ids used by
        /// ShowResultSingleTransfer are acted on. A null event, an empty link id, a missing message
        /// object or any other message id is ignored.
        /// </summary>
        [OnLinkExecuteRequest]
        public void ResultMessageLinkExecuteRequest( object sender, LinkExecuteRequestEventArgs e)
        {
            using ( IRecorderScope recorderScope = DmsRecorder.RecordScope( Reasons.Infrastructure, OpCodes.MasterDataTransferOrchestratorWorkItemModule.ResultMessageLinkExecuteRequest, null, Namespace.TraceCategory, this))
            {
                try
                {
                    if ( e == null)
                    {
                        return;
                    }

                    if ( !string.IsNullOrWhiteSpace( e.LinkId) && e.MessageObject != null)
                    {
                        if ( e.MessageObject.Identification == "DMS90005" || e.MessageObject.Identification == "DMS90006")
                        {
                            recorderScope.RecordInformation( "Execute link");
                            // The link id is passed to Process.Start, which opens it with the
                            // shell's default handler for that kind of path.
                            System.Diagnostics.Process.Start( e.LinkId);
                        }
                    }
                }
                catch ( Exception ex)
                {
                    // Every failure is logged first. System exceptions and existing workflow
                    // exceptions are then rethrown unchanged; anything else is replaced by a
                    // workflow exception with a fixed text, so callers only ever see these kinds.
                    DmsRecorder.RecordError( Reasons.Business, OpCodes.MasterDataTransferOrchestratorWorkItemModule.ResultMessageLinkExecuteRequest, Namespace.TraceCategory, ex);

                    if ( DmsExceptionHelper.IsSystemException( ex))
                    {
                        throw;
                    }

                    if ( DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>( ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException( "Error in ResultMessageLinkExecuteRequest!");
                }
            }
        }

        #endregion

        #region properties

        /// <summary>
        /// This field backs the shared result. Reading the property creates an empty result when
        /// none is set, so the checks and the transfer always have an object to fill.
        /// </summary>
        private DataTransferResult _dataTransferResult;

        private DataTransferResult DataTransferResult
        {
            get { return _dataTransferResult ?? ( _dataTransferResult = new DataTransferResult()); }
            set { _dataTransferResult = value; }
        }

        #endregion

        /// <summary>
        /// This is the central routine behind every entry point below. The order is: store the
        /// options and a fresh result, start the work item, record the protocol path, run the
        /// checks and ID assignment, then run the transfer. The same DataTransferResult instance is
        /// filled by the checks and by the transfer manager, and it is the one returned.
        /// </summary>
        public DataTransferResult RunMasterDataMasterDataTransfer( DataTransferOptions dataTransferOptions)
        {
            using ( DmsRecorder.RecordScope( Reasons.Business, OpCodes.MasterDataTransferOrchestratorWorkItemModule.RunMasterDataMasterDataTransfer, null, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull( dataTransferOptions, "DataTransferOptions");
                // The options and a new result are set before base.Run() because OnRunStarted
                // rejects null options and opens the protocol that GetProtocolPath reads just
                // after.
                DataTransferOptions = dataTransferOptions;

                DataTransferResult = new DataTransferResult();

                base.Run();

                // ReportPath is set before any check runs, so even an early return carries the
                // protocol path.
                this.DataTransferResult.ReportPath = ProtocolMasterDataTransferManager.GetProtocolPath();

                // The checks store their outcomes in DataTransferResult. If its overall code is
                // not Ok afterwards, the transfer is skipped and the partly filled result is
                // returned as it stands.
                CheckAndPrepareForMasterDataTransfer( dataTransferOptions);

                if ( DataTransferResult.ResultCode != ResultCode.Ok)
                {
                    return DataTransferResult;
                }

                // In batch mode the show delay stays null. Only single transfers get the delayed
                // dialog described below.
                int? indeterminatedDialogShownTime = null;
                if ( dataTransferOptions.SingleMasterDataTransfer)
                {
                    //Wait Dialog fuer die Masterdatenübertragung erst anzeigen, wenn länger als 5 Sekunden gewartet werden muss
                    indeterminatedDialogShownTime = 5000;
                }

                string wartenDialog = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Waiting_Caption", "Torderel.PeldeRel.AppComponents.Resources");

                // The wait dialog runs in its own thread and is handed to the transfer manager
                // together with the options and the result. DisableParentWorkspaceOnTransfer is
                // forwarded from the options for this dialog.
                var waitingDialog = WaitDialogManager.CreateWaitDialogInOwnThreadIndeterminateShowSubStatusText(this, true, dataTransferOptions.DisableParentWorkspaceOnTransfer, indeterminatedDialogShownTime, wartenDialog, false);

                try
                {
                    MasterDataTransferManager.ExecuteMasterDataTransfer( waitingDialog, dataTransferOptions, this.DataTransferResult);

                    return DataTransferResult;
                }
                finally
                {
                    // The dialog is closed in finally, and in single mode the outcome is shown
                    // even when the transfer throws. The message then reflects whatever result
                    // code had been recorded before the failure.
                    if ( waitingDialog != null)
                    {
                        waitingDialog.Close();
                    }

                    if ( dataTransferOptions.SingleMasterDataTransfer)
                    {
                        ShowResultSingleTransfer( DataTransferResult.ResultCode);
                    }
                }
            }
        }

        /// <summary>
        /// The entry points differ only in how the environment service builds the options; all of
        /// them return the result of RunMasterDataMasterDataTransfer. A null or empty client number
        /// is rejected by the guard before any options are built.
        /// </summary>
        public DataTransferResult RunMasterDataTransferSingleClient( string clientNumber)
        {
            Guard.ArgumentNotNullOrEmptyString( clientNumber, "clientNumber");

            DataTransferOptions dataTransferOptions = this.MasterDataTransferEnvironmentService.CreateOptionsForSingleClientByNumberWithOrders( clientNumber);
            return RunMasterDataMasterDataTransfer( dataTransferOptions);
        }

        /// <summary>
        /// Guid.Empty is rejected up front. The options built here include the client's orders.
        /// </summary>
        public DataTransferResult RunMasterDataTransferSingleClient( Guid guid)
        {
            Guard.ArgumentMatchesCondition(guid != Guid.Empty, "guid is empty!");

            DataTransferOptions dataTransferOptions = MasterDataTransferEnvironmentService.CreateOptionsForSingleClientByGuidWithOrders(guid);
            return RunMasterDataMasterDataTransfer( dataTransferOptions);
        }

        /// <summary>
        /// Transfers only the client, without orders. Passing false keeps the parent workspace
        /// usable; either value overrides the one set by the options factory.
        /// </summary>
        public DataTransferResult RunMasterDataTransferSingleClientOnly(Guid guid, bool disableParentWorkspaceOnTransfer = true)
        {
            Guard.ArgumentMatchesCondition(guid != Guid.Empty, "guid is empty!");

            DataTransferOptions dataTransferOptions = MasterDataTransferEnvironmentService.CreateOptionsForSingleClientOnly(guid);

            dataTransferOptions.DisableParentWorkspaceOnTransfer = disableParentWorkspaceOnTransfer;

            return RunMasterDataMasterDataTransfer(dataTransferOptions);
        }

        /// <summary>
        /// Transfers the client together with the one order named by yearNumber. The returned
        /// object is the shared DataTransferResult, the same instance
        /// RunMasterDataMasterDataTransfer fills.
        /// </summary>
        public DataTransferResult RunMasterDataTransferSingleClientAndOrder(Guid guid, string yearNumber, bool disableParentWorkspaceOnTransfer = true)
        {
            Guard.ArgumentMatchesCondition(guid != Guid.Empty, "guid is empty!");

            DataTransferOptions dataTransferOptions = MasterDataTransferEnvironmentService.CreateOptionsForSingleClientByGuidWithOrder(guid, yearNumber);
            dataTransferOptions.DisableParentWorkspaceOnTransfer = disableParentWorkspaceOnTransfer;

            this.RunMasterDataMasterDataTransfer(dataTransferOptions);
            return DataTransferResult;
        }

        public DataTransferResult RunMasterDataTransferForClients( IEnumerable<Guid> guids)
        {
            Guard.ArgumentNotNull( guids, "guids");

            // Arrays are used as they are; other sequences are copied once so they are not
            // enumerated twice. An empty list returns a new empty result without starting the work
            // item, so no protocol is opened and idle handling is left untouched.
            Guid[] guidArray = guids as Guid[] ?? guids.ToArray();
            if ( !guidArray.Any())
            {
                return new DataTransferResult();
            }

            DataTransferOptions dataTransferOptions = this.MasterDataTransferEnvironmentService.CreateOptionsForMultipleClientsWithOrders( guidArray);

            return this.RunMasterDataMasterDataTransfer( dataTransferOptions);
        }

        public DataTransferResult RunMasterDataTransferSingleOrder( string yearNumber)
        {
            Guard.ArgumentNotNullOrEmptyString( yearNumber, "yearNumber");

            DataTransferOptions dataTransferOptions = this.MasterDataTransferEnvironmentService.CreateOptionsForSingleOrderByYearNumberWithClient( yearNumber);

            return RunMasterDataMasterDataTransfer( dataTransferOptions);
        }

        /// <summary>
        /// The sequence is handed on as given. Unlike the overloads that take lists of ids, no
        /// empty check is made before the options are built.
        /// </summary>
        public DataTransferResult RunMasterDataTransferForOrders( IEnumerable<string> yearNumberList)
        {
            Guard.ArgumentNotNull( yearNumberList, "yearNumberList");

            DataTransferOptions dataTransferOptions = this.MasterDataTransferEnvironmentService.CreateOptionsForMultipleOrdersWithClient( yearNumberList);

            return this.RunMasterDataMasterDataTransfer( dataTransferOptions);
        }

        /// <summary>
        /// Case file transfers include the case file's client and order. The case file is found by
        /// register number here and by id in the overload below.
        /// </summary>
        public DataTransferResult RunMasterDataTransferSingleCaseFile( string registerNumber)
        {
            Guard.ArgumentNotNullOrEmptyString( registerNumber, "registerNumber");

            DataTransferOptions dataTransferOptions = this.MasterDataTransferEnvironmentService.CreateOptionsForSingleCaseFileByRegisterNumberWithClientAndOrder( registerNumber);

            return RunMasterDataMasterDataTransfer( dataTransferOptions);
        }

        /// <summary>
        /// As in the other id overloads, disableParentWorkspaceOnTransfer replaces the options
        /// factory's value before the run.
        /// </summary>
        public DataTransferResult RunMasterDataTransferSingleCaseFile( Guid guid, bool disableParentWorkspaceOnTransfer = true)
        {
            Guard.ArgumentMatchesCondition(guid != Guid.Empty, "guid is empty!");

            DataTransferOptions dataTransferOptions = this.MasterDataTransferEnvironmentService.CreateOptionsForSingleCaseFileByGuidWithClientAndOrder( guid);

            dataTransferOptions.DisableParentWorkspaceOnTransfer = disableParentWorkspaceOnTransfer;

            this.RunMasterDataMasterDataTransfer(dataTransferOptions);

            return this.DataTransferResult;
        }

        /// <summary>
        /// Uses the same copy-once and empty-list shortcut as RunMasterDataTransferForClients.
        /// </summary>
        public DataTransferResult RunMasterDataTransferForCaseFiles( IEnumerable<Guid> guids)
        {
            Guard.ArgumentNotNull( guids, "guids");

            Guid[] guidArray = guids as Guid[] ?? guids.ToArray();
            if ( !guidArray.Any())
            {
                return new DataTransferResult();
            }

            DataTransferOptions dataTransferOptions = this.MasterDataTransferEnvironmentService.CreateOptionsForMultipleCaseFilesWithClientAndOrder( guidArray);

            return this.RunMasterDataMasterDataTransfer( dataTransferOptions);
        }

        /// <summary>
        /// Shows a message only for Warning and Error: Warning uses DMS90005, Error uses DMS90006,
        /// and both get the protocol path as a text parameter. These are exactly the ids
        /// ResultMessageLinkExecuteRequest acts on. Ok, CorrectErrors and any other code show
        /// nothing.
        /// </summary>
        private void ShowResultSingleTransfer( ResultCode resultCode)
        {
            using ( DmsRecorder.RecordScope( Reasons.Infrastructure, OpCodes.MasterDataTransferOrchestratorWorkItemModule.ShowResultSingleTransfer, null, Namespace.TraceCategory, this))
            {
                if ( resultCode == ResultCode.Error || resultCode == ResultCode.Warning)
                {
                    var messageNumber = resultCode == ResultCode.Warning ? "DMS90005" : "DMS90006";
                    IMessageObject message = MessageManager.GetMessageObject( messageNumber);
                    var path = ProtocolMasterDataTransferManager.GetProtocolPath();
                    message.SetTextParams( path);
                    MessageManager.Show( this, message);
                }
            }
        }

        /// <summary>
        /// Returns Ok when no ID assignment is needed. Otherwise it first asks whether assignment
        /// is allowed. A refusal is returned as it is, and message DMS90002 is shown only in an
        /// interactive session, so non-interactive runs get the result without a dialog.
        /// </summary>
        private TransferResult CheckAndRunNonExistingGuidAssignment()
        {
            using ( DmsRecorder.RecordScope( Reasons.Business, OpCodes.MasterDataTransferOrchestratorWorkItemModule.CheckAndRunNonExistingGuidAssignment, null, Namespace.TraceCategory, this))
            {
                TransferResult result = new TransferResult( ResultCode.Ok);

                if ( GuidAssignManager.CheckNeedsGuidAssignment())
                {
                    result = GuidAssignManager.CheckGuidAssignmentAllowed();

                    if ( result.ResultCode != ResultCode.Ok)
                    {
                        if ( Environment.UserInteractive)
                        {
                            MessageManager.Show( this, "DMS90002");
                        }

                        return result;
                    }

                    // When assignment is allowed, it runs behind a wait dialog with no show delay.
                    // The parent-workspace flag in the slot that RunMasterDataMasterDataTransfer
                    // fills from the options is always true here. The assignment's result replaces
                    // the default Ok.
                    string wartenDialog = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Waiting_Caption", "Torderel.PeldeRel.AppComponents.Resources");

                    var waitingDialog = WaitDialogManager.CreateWaitDialogInOwnThreadIndeterminateShowSubStatusText(this, true, true, null, wartenDialog, false);

                    try
                    {
                        result = GuidAssignManager.ExecuteAssignGuid( waitingDialog);
                    }
                    finally
                    {
                        // The dialog is closed in finally so that its own thread does not stay
                        // open after a failed assignment.
                        if ( waitingDialog != null)
                        {
                            waitingDialog.Close();
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Runs three environment checks in a fixed order, and each one overwrites
        /// TransferAllowedResult. The first check that is not Ok logs, normally shows its message
        /// and returns, so the later checks and the ID assignment are skipped. The ID assignment
        /// runs only after all three checks pass.
        /// </summary>
        private void CheckAndPrepareForMasterDataTransfer( DataTransferOptions dataTransferOptions)
        {
            using ( IRecorderScope recorderScope = DmsRecorder.RecordScope( Reasons.Infrastructure, OpCodes.MasterDataTransferOrchestratorWorkItemModule.CheckAndPrepareForMasterDataTransfer, null, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull( this.DataTransferResult, "this.DataTransferResult");

                DataTransferResult.TransferAllowedResult = this.MasterDataTransferManager.CheckValidInstallScenario();

                if ( DataTransferResult.TransferAllowedResult.ResultCode != ResultCode.Ok)
                {
                    recorderScope.RecordInformation( "No valid 'InstallScenario' for MasterDataTransfer. MasterDataTransfer not executed!");

                    // If the installation check fails, its message is suppressed in single mode.
                    // Failures of the two later checks are always shown.
                    if ( !dataTransferOptions.SingleMasterDataTransfer)
                    {
                        MessageManager.Show( this, DataTransferResult.TransferAllowedResult.MessageObject);
                    }

                    return;
                }

                DataTransferResult.TransferAllowedResult = this.MasterDataTransferManager.CheckValidMasterDataSystem();

                if ( DataTransferResult.TransferAllowedResult.ResultCode != ResultCode.Ok)
                {
                    recorderScope.RecordInformation( "No valid 'MasterDataSystem' for MasterDataTransfer. MasterDataTransfer not executed!");
                    MessageManager.Show( this, DataTransferResult.TransferAllowedResult.MessageObject);

                    return;
                }

                DataTransferResult.TransferAllowedResult = this.MasterDataTransferManager.CheckMasterDataSystemAndInstalledEnvironment();

                if ( DataTransferResult.TransferAllowedResult.ResultCode != ResultCode.Ok)
                {
                    recorderScope.RecordInformation( "No valid 'MasterDataSystem' and 'Installed Environment' for MasterDataTransfer. MasterDataTransfer not executed!");
                    MessageManager.Show( this, DataTransferResult.TransferAllowedResult.MessageObject);

                    return;
                }

                TransferResult result = CheckAndRunNonExistingGuidAssignment();

                // The assignment result is stored whatever its code. In single mode, a Warning or
                // Error from it is shown at once, separately from the transfer outcome shown later
                // in RunMasterDataMasterDataTransfer.
                DataTransferResult.GuidIdAssignmentResult = result;

                if ( dataTransferOptions.SingleMasterDataTransfer)
                {
                    ShowResultSingleTransfer( result.ResultCode);
                }
            }
        }

        /// <summary>
        /// Holds the saved idle state. It is null when no service container or idle service was
        /// found at start, true when the service was enabled and then paused, and false when it was
        /// already off. Example: if the service is enabled at start, true is stored and
        /// OnTerminated enables it again; if it is already off, false is stored and it stays off.
        /// </summary>
        private bool? applicationIdlWasEnabled;

        private void EnableApplicationIdleService()
        {
            using ( DmsRecorder.RecordScope( Reasons.Infrastructure, OpCodes.MasterDataTransferOrchestratorWorkItemModule.EnableApplicationIdleService, null, Namespace.TraceCategory, this))
            {
                // Both idle methods handle a missing service container by logging and a missing
                // idle service by doing nothing, instead of throwing, so start and termination can
                // still finish.
                if ( this.Services == null)
                {
                    DmsRecorder.RecordError( Reasons.Infrastructure, OpCodes.MasterDataTransferOrchestratorWorkItemModule.EnableApplicationIdleService, Namespace.TraceCategory, "Services==NULL!");
                    return;
                }

                IApplicationIdleService applicationIdleService = Services.Get<IApplicationIdleService>();

                // Only a saved value of true turns idling back on. Null or false leaves the
                // service as it is.
                if ( applicationIdleService != null && this.applicationIdlWasEnabled.HasValue && this.applicationIdlWasEnabled.Value)
                {
                    applicationIdleService.Enabled = true;

                    DmsRecorder.RecordInformation( Reasons.Infrastructure, OpCodes.MasterDataTransferOrchestratorWorkItemModule.EnableApplicationIdleService, Namespace.TraceCategory, "applicationIdleService enabled - savedState was enabled");
                }
            }
        }

        private void DisableApplicationIdleService()
        {
            using ( DmsRecorder.RecordScope( Reasons.Infrastructure, OpCodes.MasterDataTransferOrchestratorWorkItemModule.DisableApplicationIdleService, null, Namespace.TraceCategory, this))
            {
                if ( this.Services == null)
                {
                    DmsRecorder.RecordError( Reasons.Infrastructure, OpCodes.MasterDataTransferOrchestratorWorkItemModule.DisableApplicationIdleService, Namespace.TraceCategory, "Services==NULL!");
                    return;
                }

                IApplicationIdleService applicationIdleService = Services.Get<IApplicationIdleService>();

                if ( applicationIdleService != null)
                {
                    if ( applicationIdleService.Enabled)
                    {
                        applicationIdlWasEnabled = true;
                        applicationIdleService.Enabled = false;

                        DmsRecorder.RecordInformation( Reasons.Infrastructure, OpCodes.MasterDataTransferOrchestratorWorkItemModule.DisableApplicationIdleService, Namespace.TraceCategory, "applicationIdleService set to disabled");
                    }
                    else
                    {
                        applicationIdlWasEnabled = false;

                        DmsRecorder.RecordInformation( Reasons.Infrastructure, OpCodes.MasterDataTransferOrchestratorWorkItemModule.DisableApplicationIdleService, Namespace.TraceCategory, "applicationIdleService already disabled");
                    }
                }
            }
        }
    }
}
