/*
 * Runs a dialog step that shows, in its own window, the filters affected by a document status
 * change. The six constructor values are resolved by name from the container. OnInitialized
 * creates the action context. OnRunStarted opens an SDI workspace, creates the view, fills the
 * shared State with the affected filters, the cloned old and new status, the process flags and the
 * counts, then shows the view. OnActivated and OnDeactivated publish the action context through
 * the action manager topics, and the work item terminates through Close or when its own view is
 * closing.
 */
using System;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WindowsManagementModel;
using Torderel.Framework.WindowsManagementModel.Messages;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Workflow.Allgemein.Status
{
    #region #Attributes
    [WorkItem("PeldeRel.Configuration.Workflow.BelegstatusFilterUpdateWorkItem")]
    public sealed class BelegstatusFilterUpdateWorkItem : UIWorkItem
    {
        #region #Members
        /// <summary>
        /// Set in OnRunStarted; the closing handler compares against it to tell this work item's
        /// view from others in the workspace.
        /// </summary>
        private ISmartPart smartPart;
        /// <summary>
        /// Created in OnInitialized, so it already exists when OnActivated and OnDeactivated
        /// publish it.
        /// </summary>
        BelegstatusFilterUpdateActionContext actionContext;

        #region #Constants
        private readonly IStatus oldStatus;
        private readonly IStatus newStatus;
        /// <summary>
        /// Flags and counts are kept as strings and copied unchanged into State; this class never
        /// parses or checks them.
        /// </summary>
        private readonly string isDeleteProcessStatus;
        private readonly string isFailedProcess;
        private readonly string countOfDocuments;
        private readonly string countOfFailedDocuments;
        #endregion

        #endregion

        #region #Constructors
        /// <summary>
        /// Every dependency uses NotPresentBehavior.Exception, so building the work item fails if
        /// any of the six named keys is not registered; only newStatus is later treated as possibly
        /// null.
        /// </summary>
        public BelegstatusFilterUpdateWorkItem(
            [Dependency(Name = "DependencyResolutionLocatorKey.BelegstatusFilterUpdateOldStatus",
                NotPresentBehavior = NotPresentBehavior.Exception)] IStatus oldStatus,
            [Dependency(Name = "DependencyResolutionLocatorKey.BelegstatusFilterUpdateNewStatus",
                NotPresentBehavior = NotPresentBehavior.Exception)] IStatus newStatus,
            [Dependency(Name = "DependencyResolutionLocatorKey.BelegstatusIsDeleteProcessStatus",
                NotPresentBehavior = NotPresentBehavior.Exception)] string isDeleteProcessStatus,
            [Dependency(Name = "DependencyResolutionLocatorKey.BelegstatusFailedIsFailedProcess",
                NotPresentBehavior = NotPresentBehavior.Exception)] string isFailedProcess,
            [Dependency(Name = "DependencyResolutionLocatorKey.BelegstatusFilterFailCountOfFailedDocuments",
                NotPresentBehavior = NotPresentBehavior.Exception)] string countOfFailedDocuments,
            [Dependency(Name = "DependencyResolutionLocatorKey.BelegstatusFilterFailCountOfDocumentsKey",
                NotPresentBehavior = NotPresentBehavior.Exception)] string countOfDocuments)
        {
            this.newStatus = newStatus;
            this.oldStatus = oldStatus;
            this.isDeleteProcessStatus = isDeleteProcessStatus;
            this.isFailedProcess = isFailedProcess;
            this.countOfDocuments = countOfDocuments;
            this.countOfFailedDocuments = countOfFailedDocuments;
        }
        #endregion

        #region #Events

        #region IActionManager Topics

        /// <summary>
        /// Raised from OnActivated and OnDeactivated so the action manager can switch the save and
        /// close actions of this dialog on or off with focus.
        /// </summary>
        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        [EventPublication("topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

        #endregion

        #endregion

        #region #EventHandlers

        ///<summary>
        /// Called after initalizing, before activating and after running
        /// </summary>
        protected override void OnInitialized()
        {
            using (DmsRecorder.RecordScope(Reasons.EventProc,
                Interface.OpCodes.KonfigToolWorkflowModule.BelegstatusFilterUpdateWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
            {
                base.OnInitialized();
                // AddNew builds the context through the work item's container, which lets it
                // receive this work item as a dependency.
                this.actionContext = Items.AddNew<BelegstatusFilterUpdateActionContext>();
            }
        }

        ///<summary>
        /// Called after creation and manual start of workitem
        /// </summary>
        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.EventProc,
                Interface.OpCodes.KonfigToolWorkflowModule.BelegstatusFilterUpdateWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();

                // A fresh Guid name gives every run its own SDI workspace; the as-cast yields null
                // if the created workspace is not an IShellWorkspace, and then no form name is
                // set, no closing handler is attached and nothing is shown.
                IShellWorkspace workspace = Services.Get<IWorkspaceManager>().AddNewWorkspace(Guid.NewGuid().ToString(),
                                                     typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;

                if (workspace != null)
                {
                    ((Form)workspace.MainWindow.PlatformObject).Name = "BelegstatusFilterUpdateView";

                    // Without this subscription, closing the window would leave the work item
                    // running.
                    workspace.SmartPartClosing += this.ShellWorkspaceSmartPartClosing;
                }

                // Created before State is filled, but shown only at the end, so the view has all
                // State entries once it is displayed.
                this.smartPart = this.Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(),
                                                                 "PeldeRel.Configuration.Presentation.BelegstatusFilterUpdateView", this);
                // Looks up the filters that reference the old status's StatusBez in the
                // "Beleg.BelegStatus" field; oldStatus must therefore be non-null here.
                this.State["PeldeRel.Configuration.BelegstatusFilterUpdateData"] =
                    this.Services.Get<PeldeRel.Configuration.Interface.Services.IDmsDataManger>().GetFilterWhereStatusChange("Beleg.BelegStatus", oldStatus.StatusBez);
                // The view receives the results of Clone, not the injected status objects.
                this.State["PeldeRel.Configuration.BelegstatusFilterUpdateOldStatus"] = this.oldStatus.Clone();
                // When no new status was supplied, the NewStatus key is simply not written, so the
                // view must cope with its absence.
                if (this.newStatus != null)
                {
                    this.State["PeldeRel.Configuration.BelegstatusFilterUpdateNewStatus"] = this.newStatus.Clone();
                }

                // The count values land under keys that differ from their dependency names:
                // countOfDocuments goes to "FailCountOfDocuments" and countOfFailedDocuments to
                // "FailCountOfFailedDocuments".
                this.State["PeldeRel.Configuration.BelegstatusFilterIsDeleteProcess"] = this.isDeleteProcessStatus;
                this.State["PeldeRel.Configuration.BelegstatusFailedIsFailedProcess"] = this.isFailedProcess;
                this.State["PeldeRel.Configuration.BelegstatusFilterFailCountOfDocuments"] = this.countOfDocuments;
                this.State["PeldeRel.Configuration.BelegstatusFilterFailCountOfFailedDocuments"] = this.countOfFailedDocuments;

                // Showing needs both a window and a view; if either is missing the State is still
                // filled but nothing appears.
                if (workspace != null && smartPart != null)
                {
                    workspace.Show(this.smartPart);
                }
            }
        }

        ///<summary>
        /// Workitem, has focus
        /// </summary>
        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope(Reasons.EventProc,
                Interface.OpCodes.KonfigToolWorkflowModule.BelegstatusFilterUpdateWorkItem, "OnActivated", "PeldeRel.Configuration", this))
            {
                base.OnActivated();
                // Copying the delegate to a local means a subscriber that unsubscribes between the
                // null check and the call cannot cause a null invocation.
                EventHandler<ActionContextEventArgs> handler = this.ActivateActionContext;
                if (handler != null)
                {
                    handler(this, new ActionContextEventArgs(this.actionContext, true, true));
                }
            }
        }

        ///<summary>
        /// Workitem, lost focus
        /// </summary>
        protected override void OnDeactivated()
        {
            using (DmsRecorder.RecordScope(Reasons.EventProc,
                Interface.OpCodes.KonfigToolWorkflowModule.BelegstatusFilterUpdateWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
            {
                base.OnDeactivated();
                EventHandler<ActionContextEventArgs> handler = this.DeactivateActionContext;
                if (handler != null)
                {
                    handler(this, new ActionContextEventArgs(this.actionContext, true, true));
                }
            }
        }

        /// <summary>
        /// Handles the closing of any smart part in the workspace and terminates this work item
        /// only for its own view.
        /// </summary>
        private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.EventProc,
                Interface.OpCodes.KonfigToolWorkflowModule.BelegstatusFilterUpdateWorkItem, "ShellWorkspaceSmartPartClosing", "PeldeRel.Configuration", this))
            {
                // Compares the closing object with the platform object behind this work item's
                // smart part, so closings of other views are ignored.
                if (e.SmartPart != ((IWindow)this.smartPart).PlatformObject)
                {
                    return;
                }
                // Prevents a second call to Terminate when the work item has already ended, for
                // example after Close.
                if (this.Status == WorkItemStatus.Terminated)
                {
                    return;
                }
                this.Terminate();
            }
        }
        #endregion

        #region #public Methods
        /// <summary>
        /// Called through the action context's close action; it terminates directly, without going
        /// through the workspace closing handler.
        /// </summary>
        public void Close()
        {
            this.Terminate();
        }
        #endregion
    }
    #endregion
}
