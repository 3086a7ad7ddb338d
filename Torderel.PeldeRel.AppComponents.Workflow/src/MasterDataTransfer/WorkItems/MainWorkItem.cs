/*
 * Coordinates the main window's lifecycle: the shell hands its workspace to IShellWorkItem.Run,
 * which stores it and starts the work item, and OnRunStarted then runs the diagnostics work item
 * if one exists, then adds and runs the content work item, refreshes presentations and activates.
 * Workspace event handlers use the stored shellWorkspace reference to ignore events from other
 * workspaces. Once shown, the idle service is switched on, and each heartbeat asks the action
 * manager to re-query its status until closing clears that manager. Closing prompts for
 * confirmation unless a root-level state flag requests a forced shutdown.
 */
using System;
using System.Windows.Forms;
namespace Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.WorkItems
{
    #region Using
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.Framework.ActionModel;
    using Torderel.Framework.Diagnostics.RealTimeTracing;
    using Torderel.Framework.Events.PresentationModel.ApplicationIdleTimer;
    using Torderel.Framework.Events.PresentationModel.ShellWorkspace;
    using Torderel.Framework.EventModel;
    using Torderel.Framework.Messages;
    using Torderel.Framework.ObjectBuilder;
    using Torderel.Framework.PresentationModel;
    using Torderel.Framework.PresentationModel.Workspaces;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.Utility;
    using Torderel.Framework.WorkItemModel;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Diagnostics;
    #endregion

    [WorkItem(typeof(IShellWorkItem))]
    public sealed class MainWorkItem : UIWorkItem, IShellWorkItem
    {
        #region Attribute

        /// <summary>
        /// Assigned only by IShellWorkItem.Run. Until then, closing and closed events from any
        /// non-null sender fail the reference comparison and are ignored.
        /// </summary>
        private IShellWorkspace shellWorkspace;
        private readonly IPresentationManager presentationManager;
        /// <summary>
        /// Not readonly because OnShellWorkspaceClosed sets it to null, which makes
        /// OnApplicationHeartbeat skip QueryStatus from then on.
        /// </summary>
        private IActionManager actionManager;
        private IWorkItemManager _workItemManger;

        /// <summary>
        /// Resolved from the services on every access rather than cached. A failure is recorded.
        /// System exceptions and DmsAppComponentsWorkflowException are rethrown unchanged, and
        /// anything else is wrapped in a DmsAppComponentsWorkflowException. Every catch block below
        /// uses this same three-way rule.
        /// </summary>
        private IMessageManager MessageManager
        {
            get
            {
                try
                {
                    return Services.Get<IMessageManager>(true);
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError (Reasons.Technical, OpCodes.MainWorkItemModule.GetMessageManager, Namespace.TraceCategory,ex );

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException("MessageManager could not be created!", ex);
                }
            }
        }

        /// <summary>
        /// Fetched lazily and cached in _workItemManger. If Services.Get returns null, the field
        /// stays null and the lookup is repeated on the next access.
        /// </summary>
        private IWorkItemManager WorkItemManger
        {
            get
            {
                if (_workItemManger == null)
                {
                    _workItemManger = Services.Get<IWorkItemManager>();
                }
                return _workItemManger;
            }
        }

        #endregion

        [InjectionConstructor]
        public MainWorkItem([ServiceDependency] IPresentationManager presentationManager, [ServiceDependency] IActionManager actionManager)
        {
            // The constructor only stores the injected managers. Any use of them happens later, in
            // the event handlers and OnRunStarted.
            using (DmsRecorder.RecordScope (Reasons.Entering, OpCodes.MainWorkItemModule.Constructor, null, Namespace.TraceCategory,this ))
            {
                this.presentationManager = presentationManager;
                this.actionManager = actionManager;
            }
        }

        #region IShellWorkspace events

        [OnShown]
        public void OnShellWorkspaceShown(object sender, WorkspaceEventArgs e)
        {
            using (DmsRecorder.RecordScope (Reasons.Entering, OpCodes.MainWorkItemModule.OnShellWorkspaceShown, null, Namespace.TraceCategory,this ))
            {
                // Passing false allows a null result, so the null check is required. The interval
                // is set only while the service is still disabled, so a repeated Shown event
                // leaves an already running service untouched.
                var applicationIdleService = Services.Get<IApplicationIdleService>(false);
                if (applicationIdleService != null && !applicationIdleService.Enabled)
                {
                    applicationIdleService.IdleInterval = 250;
                    applicationIdleService.Enabled = true;
                }
            }
        }

        [OnActivated]
        public void OnShellWorkspaceActivated(object sender, WorkspaceEventArgs e)
        {
            using (DmsRecorder.RecordScope (Reasons.Entering, OpCodes.MainWorkItemModule.OnShellWorkspaceActivated, null, Namespace.TraceCategory,this ))
            {
                // Only a sender that is an IShellWorkspace with an ActionSourceHost is affected.
                // Any other sender makes this a no-op. The deactivated handler below mirrors this
                // by setting IsActive back to false.
                var shell = sender as IShellWorkspace;
                if (shell != null)
                {
                    if (shell.ActionSourceHost != null)
                    {
                        shell.ActionSourceHost.IsActive = true;
                    }
                }
            }
        }

        [OnDeactivated]
        public void OnShellWorkspaceDeactivated(object sender, WorkspaceEventArgs e)
        {
            using (DmsRecorder.RecordScope (Reasons.Entering, OpCodes.MainWorkItemModule.OnShellWorkspaceDeactivated, null, Namespace.TraceCategory,this ))
            {
                var shell = sender as IShellWorkspace;
                if (shell != null)
                {
                    if (shell.ActionSourceHost != null)
                    {
                        shell.ActionSourceHost.IsActive = false;
                    }
                }
            }
        }

        [OnClosing]
        public void OnShellWorkspaceClosing(object sender, WorkspaceCancelEventArgs e)
        {
            using (DmsRecorder.RecordScope (Reasons.Entering, OpCodes.MainWorkItemModule.OnShellWorkspaceClosing, null, Namespace.TraceCategory,this ))
            {
                try
                {
                    // This is a reference comparison, so closing events from any workspace other
                    // than the one passed to IShellWorkItem.Run pass through without a prompt.
                    if (sender != shellWorkspace)
                    {
                        return;
                    }

                    bool forceShutdown = false;
                    // The is-bool test covers a missing entry or a value of another type, either
                    // of which would make the cast throw. In those cases forceShutdown stays false
                    // and the user is asked.
                    if (RootWorkItem.State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.RootWorkItem.RootWorkItemForceShutdown"] is bool)
                    {
                        forceShutdown = (bool)RootWorkItem.State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.RootWorkItem.RootWorkItemForceShutdown"];
                    }
                    if (forceShutdown)
                    {
                        return;
                    }

                    // Any answer other than Yes cancels the close, for example No or a dismissed
                    // dialog. If e is null, nothing can be cancelled and the close goes ahead.
                    var result = MessageManager.Show<MessageResult>("DMS90001");
                    if (result != MessageResult.Yes)
                    {
                        if (e != null)
                        {
                            e.Cancel = true;
                        }
                    }
                }
                catch (Exception exception)
                {
                    // An exception here leaves e.Cancel as it was. The error is recorded and then
                    // rethrown or wrapped by the same three-way rule.
                    DmsRecorder.RecordError (Reasons.Technical, OpCodes.MainWorkItemModule.OnShellWorkspaceClosing, Namespace.TraceCategory,exception );

                    if (DmsExceptionHelper.IsSystemException(exception))
                    {
                        throw;
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(exception))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException("Closing the shell workspace failed!", exception);
                }
            }
        }

        [OnClosed]
        public void OnShellWorkspaceClosed(object sender, WorkspaceEventArgs e)
        {
            using (DmsRecorder.RecordScope (Reasons.Entering, OpCodes.MainWorkItemModule.OnShellWorkspaceClosed, null, Namespace.TraceCategory,this ))
            {
                if (sender != shellWorkspace)
                {
                    return;
                }
                // Clearing the action manager before disabling the idle service means any
                // heartbeat that still arrives finds null and does nothing.
                actionManager = null;

                // The service is disabled only if it is currently enabled and available, which
                // mirrors the enable step in OnShellWorkspaceShown.
                var applicationIdleService = Services.Get<IApplicationIdleService>(false);
                if (applicationIdleService != null && applicationIdleService.Enabled)
                {
                    applicationIdleService.Enabled = false;
                }
            }
        }

        [OnCreated]
        public void OnShellWorkspaceCreated(object sender, WorkspaceEventArgs e)
        {
            // This handler only records entry and exit of the Created event.
            using (DmsRecorder.RecordScope (Reasons.Entering, OpCodes.MainWorkItemModule.OnShellWorkspaceCreated, null, Namespace.TraceCategory,this ))
            {
            }
        }

        #endregion

        /// <summary>
        /// Runs on the user interface thread. Each idle tick asks the action manager to query its
        /// status, which keeps command states current. Once closing has nulled the manager, ticks
        /// are no-ops.
        /// </summary>
        [OnHeartbeat(ThreadOption.UserInterface)]
        public void OnApplicationHeartbeat(object sender, IdleTimerEventArgs e)
        {
            try
            {
                if (actionManager != null)
                {
                    actionManager.QueryStatus();
                }
            }
            catch (Exception exception)
            {
                DmsRecorder.RecordError (Reasons.Technical, OpCodes.MainWorkItemModule.OnApplicationHeartbeat, Namespace.TraceCategory,exception );

                if (DmsExceptionHelper.IsSystemException(exception))
                {
                    throw;
                }

                if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(exception))
                {
                    throw;
                }

                throw new DmsAppComponentsWorkflowException("Error during application heartbeat!", exception);
            }
        }

        /// <summary>
        /// This only wraps base activation so that its failures are recorded and classified like
        /// the other handlers.
        /// </summary>
        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope (Reasons.Entering, OpCodes.MainWorkItemModule.OnActivated, null, Namespace.TraceCategory,this ))
            {
                try
                {
                    base.OnActivated();
                }
                catch (Exception exception)
                {
                    DmsRecorder.RecordError (Reasons.Technical, OpCodes.MainWorkItemModule.OnActivated, Namespace.TraceCategory,exception );

                    if (DmsExceptionHelper.IsSystemException(exception))
                    {
                        throw;
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(exception))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException("MainWorkItem could not be activated!", exception);
                }
            }
        }

        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope (Reasons.Entering, OpCodes.MainWorkItemModule.OnRunStarted, null, Namespace.TraceCategory,this ))
            {
                try
                {
                    base.OnRunStarted();

                    // A non-interactive start, such as one from a scheduled task, is noted through
                    // the error recorder. The work that follows runs the same in both modes.
                    if (!System.Environment.UserInteractive)
                    {
                        DmsRecorder.RecordError (Reasons.Technical, OpCodes.MainWorkItemModule.OnRunStarted, Namespace.TraceCategory, "Start MasterDataTransfer - Information - Aufgabenplanung/ohne Oberfläche");
                    }

                    // The diagnostics work item is optional. When the manager returns null it is
                    // skipped, and the content work item still starts.
                    var diagnosticsWorkItem = WorkItemManger.GetWorkItem<IDiagnosticsWorkItem>(this);

                    if (diagnosticsWorkItem != null)
                    {
                        diagnosticsWorkItem.Run(null);
                    }

                    // The content work item is registered under a fixed key in this work item's
                    // child collection before it runs.
                    var contentWorkItem = WorkItems.AddNew<ContentWorkItem>("Torderel.PeldeRel.AppComponents.MasterDataTransfer.ContentWorkItem");
                    contentWorkItem.Run();

                    // Presentations are refreshed only after the content work item has run. The
                    // work item activates last.
                    presentationManager.UpdatePresentations();
                    Activate();
                }
                catch (Exception exception)
                {
                    // Unlike the other methods, errors here are not rethrown. They are passed to
                    // the unhandled-exception handler along with this work item and the operation
                    // code.
                    DmsMasterDataTransferUnhandledExceptionHandler.HandleException(exception, null, this, OpCodes.MainWorkItemModule.OnRunStarted, Namespace.TraceCategory);
                }
            }
        }

        #region IShellWorkItem Members

        /// <summary>
        /// The shell must be stored before Run. If Run came first, the closing and closed handlers
        /// would compare against null and ignore the real shell's events.
        /// </summary>
        void IShellWorkItem.Run(IShellWorkspace shell)
        {
            shellWorkspace = shell;
            Run();
        }

        /// <summary>
        /// This returns null until IShellWorkItem.Run has been called.
        /// </summary>
        IShellWorkspace IShellWorkItem.Shell
        {
            get
            {
                return shellWorkspace;
            }
        }

        /// <summary>
        /// This explicit interface member forwards to the work item's own Activate, the same call
        /// OnRunStarted makes at the end of startup.
        /// </summary>
        void IShellWorkItem.Activate()
        {
            Activate();
        }
        
        #endregion
    }
}
