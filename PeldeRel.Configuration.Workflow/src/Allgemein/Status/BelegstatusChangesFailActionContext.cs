/*
 * Shows the documents whose status change or deletion failed. A caller registers the old and new
 * status, the error list, the document counts and a delete-process flag under named dependency
 * keys. The work item receives these values in its constructor, copies them into State when run
 * and shows the view in its own SDI workspace. The action context offers a single close action
 * that terminates the work item. The context is published on activation, withdrawn on deactivation
 * and removed on termination.
 */
using System;
using System.Collections.Generic;

using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.MicroKernel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.WorkItemModel;


namespace PeldeRel.Configuration.Workflow.Allgemein.Status
{
    #region BelegstatusChangesFailActionContext

    /// <summary>
    /// Routes the view's close action to the work item it was built for; the container supplies
    /// that work item through the service dependency.
    /// </summary>
    [ActionContext("WorkItem")]
    public sealed class BelegstatusChangesFailActionContext
    {
        private readonly BelegstatusChangesFailWorkItem workItem;

        public BelegstatusChangesFailActionContext([ServiceDependency] BelegstatusChangesFailWorkItem workItem)
        {
            this.workItem = workItem;
        }

        /// <summary>
        /// Matched by its full action name; the call ends in the work item's Close, which
        /// terminates it.
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.BelegstatusChangesFailClose")]
        public void ChangesFailClose()
        {
            this.workItem.Close();
        }
    }

    #endregion BelegstatusChangesFailActionContext

    #region BelegstatusChangesFailWorkItem

    /// <summary>
    /// Keeps the injected values unchanged until OnRunStarted; all of them are readonly and set
    /// once at construction, so each failed run is shown by a freshly built work item.
    /// </summary>
    [WorkItem("PeldeRel.Configuration.Workflow.BelegstatusChangesFailWorkItem")]
    public sealed class BelegstatusChangesFailWorkItem : UIWorkItem
    {
        #region Events

        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        [EventPublication("topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

        [EventPublication("topic://IActionManager/RemoveActionContext")]
        public event EventHandler<ActionContextEventArgs> RemoveActionContext;

        #endregion

        #region Members

        /// <summary>
        /// Variable für action context
        /// </summary>
        private BelegstatusChangesFailActionContext actionContext;
        /// <summary>
        /// Variable für view
        /// </summary>
        private Torderel.Framework.PresentationModel.SmartParts.ISmartPart smartPart;

        /// <summary> 
        /// Variable für den alten Status des Dokuments 
        /// </summary> 
        private readonly IStatus oldStatus;
        /// <summary>
        /// Variable für den neuen Status des Dokuments
        /// </summary>
        private readonly IStatus newStatus;
        /// <summary>
        /// Variable für die Fehlermeldungen
        /// </summary>
        private readonly List<IReturnFailChanges> errorList;
        /// <summary>
        /// Variable für die Anzahl der Belege
        /// </summary>
        private readonly string countOfBelege;
        /// <summary>
        /// Variable für die Anzahl der fehlerhaften Belege
        /// </summary>
        private readonly string countOfFailedBelege;

        /// <summary>
        /// Delete-process flag kept as a string; it is handed to the view through State unchanged
        /// and is not interpreted here.
        /// </summary>
        private readonly string isDeleteProcess;

        #endregion

        /// <summary>
        /// Every dependency uses ReturnNull, so a key the caller did not register arrives as null
        /// instead of failing the build; the counts, error list and flag may stay null, but
        /// oldStatus and newStatus are dereferenced in OnRunStarted and must be registered.
        /// </summary>
        public BelegstatusChangesFailWorkItem(
            [Dependency(Name = "DependencyResolutionLocatorKey.BelegstatusChangesFailOldStatus", NotPresentBehavior = NotPresentBehavior.ReturnNull)] IStatus oldStatus,
            [Dependency(Name = "DependencyResolutionLocatorKey.BelegstatusChangesFailNewStatus", NotPresentBehavior = NotPresentBehavior.ReturnNull)] IStatus newStatus,
            [Dependency(Name = "DependencyResolutionLocatorKey.BelegstatusChangesFailCountOfFailedBelege", NotPresentBehavior = NotPresentBehavior.ReturnNull)] string countOfFailedBelege,
            [Dependency(Name = "DependencyResolutionLocatorKey.BelegstatusChangesFailErrorList", NotPresentBehavior = NotPresentBehavior.ReturnNull)] List<IReturnFailChanges> errorList,
            [Dependency(Name = "DependencyResolutionLocatorKey.BelegstatusChangesFailCountOfBelegeKey", NotPresentBehavior = NotPresentBehavior.ReturnNull)] string countOfBelege,
            [Dependency(Name = "DependencyResolutionLocatorKey.BelegstatusFailedIsDeleteProcessStatus", NotPresentBehavior = NotPresentBehavior.ReturnNull)] string isDeleteProcess)
        {
            this.newStatus = newStatus;
            this.oldStatus = oldStatus;
            this.countOfFailedBelege = countOfFailedBelege;
            this.errorList = errorList;
            this.countOfBelege = countOfBelege;
            this.isDeleteProcess = isDeleteProcess;
        }

        /// <summary>
        /// OnInitialized.
        /// </summary>
        protected override void OnInitialized()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.KonfigToolWorkflowModule.BelegstatusChangesFailWorkItem, nameof(OnInitialized), "PeldeRel.Configuration", this))
            {
                base.OnInitialized();
                // Created at initialization, so it exists before the first activation and is the
                // same instance that OnTerminated later removes.
                this.actionContext = Items.AddNew<BelegstatusChangesFailActionContext>();
            }
        }

        /// <summary>
        /// Die Sicht der fehlgeschlagenen Statusänderungen anzeigen.
        /// </summary>
        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.KonfigToolWorkflowModule.BelegstatusChangesFailWorkItem, nameof(OnRunStarted), "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();

                // Each run gets its own SDI workspace named by a fresh GUID; if it is not a shell
                // workspace, no form name, close handler or Show is applied.
                IShellWorkspace shellWorkspace = this.Services.Get<IWorkspaceManager>().AddNewWorkspace(Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;
                if (shellWorkspace != null)
                {
                    ((System.Windows.Forms.Form)shellWorkspace.MainWindow.PlatformObject).Name = "BelegstatusChangesFailView";
                    shellWorkspace.SmartPartClosing += this.ShellWorkspaceSmartPartClosing;
                }

                this.smartPart = this.Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.BelegstatusChangesFailView", this);

                // Loads filter data for the field Beleg.Belegstatus and the old status
                // description, which requires oldStatus to be non-null.
                this.State["PeldeRel.Configuration.BelegstatusChangesFailFilterData"] = this.Services.Get<IDmsDataManger>().GetFilterWhereStatusChange("Beleg.Belegstatus", this.oldStatus.StatusBez);
                // Both statuses must implement ICloneable; State receives the objects returned by
                // Clone, not the injected instances.
                this.State["PeldeRel.Configuration.BelegstatusChangesFailOldStatus"] = this.oldStatus.Clone();
                this.State["PeldeRel.Configuration.BelegstatusChangesFailNewStatus"] = this.newStatus.Clone();
                // The counts and error list are passed through as received, including null when
                // their key was not registered.
                this.State["PeldeRel.Configuration.BelegstatusChangesFailCountOfFailedBelege"] = this.countOfFailedBelege;
                this.State["PeldeRel.Configuration.BelegstatusChangesFailErrorList"] = this.errorList;
                this.State["PeldeRel.Configuration.BelegstatusChangesFailCountOfDocuments"] = this.countOfBelege;
                // The delete flag is stored under a key with the Dokumentstatus prefix, and
                // readers must use exactly this name.
                this.State["PeldeRel.Configuration.DokumentstatusFailedIsDeleteProcess"] = this.isDeleteProcess;

                // All State values are in place before Show, so the view has them from its first
                // display.
                if (shellWorkspace != null && this.smartPart != null)
                {
                    shellWorkspace.Show(this.smartPart);
                }
            }
        }

        /// <summary>
        /// OnActivated.
        /// </summary>
        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.KonfigToolWorkflowModule.BelegstatusChangesFailWorkItem, nameof(OnActivated), "PeldeRel.Configuration", this))
            {
                base.OnActivated();

                // Publishes the context created in OnInitialized each time the work item becomes
                // active; the local copy guards against a subscriber vanishing before the call,
                // and with no subscriber nothing happens.
                EventHandler<ActionContextEventArgs> handler = this.ActivateActionContext;
                if (handler != null)
                {
                    handler(this, new ActionContextEventArgs(this.actionContext, true, true));
                }
            }
        }

        /// <summary>
        /// On Deactivated.
        /// </summary>
        protected override void OnDeactivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.KonfigToolWorkflowModule.BelegstatusChangesFailWorkItem, nameof(OnDeactivated), "PeldeRel.Configuration", this))
            {
                base.OnDeactivated();

                EventHandler<ActionContextEventArgs> handler = this.DeactivateActionContext;
                if (handler != null)
                {
                    handler(this, new ActionContextEventArgs(this.actionContext, true, true));
                }
            }
        }

        protected override void OnTerminated()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.KonfigToolWorkflowModule.BelegstatusChangesFailWorkItem, nameof(OnTerminated), "PeldeRel.Configuration", this))
            {
                base.OnTerminated();

                // Termination also removes the context from the action manager, and does so after
                // the base termination has run.
                EventHandler<ActionContextEventArgs> handler = this.RemoveActionContext;
                if (handler != null)
                {
                    handler(this, new ActionContextEventArgs(this.actionContext, true, true));
                }
            }
        }

        /// <summary>
        /// ShellWorkspaceSmartPartClosing.
        /// </summary>
        /// <param name="sender">The <see cref="object"/>.</param>
        /// <param name="e">The <see cref="WorkspaceCancelEventArgs"/>.</param>
        private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.KonfigToolWorkflowModule.BelegstatusChangesFailWorkItem, nameof(ShellWorkspaceSmartPartClosing), "PeldeRel.Configuration", this))
            {
                // Ignores closes of other smart parts and closes that happen while the work item
                // is already terminating, which keeps Terminate from running twice when Close has
                // started termination.
                if (!ReferenceEquals(e.SmartPart, ((Torderel.Framework.PresentationModel.IWindow)this.smartPart).PlatformObject) || this.Status == WorkItemStatus.Terminating)
                {
                    return;
                }

                this.Terminate();
            }
        }

        /// <summary>
        /// Close;
        /// </summary>
        public void Close()
        {
            // Called by the action context's close action; it ends the work item through the same
            // Terminate path that closing the window uses.
            this.Terminate();
        }
    }

    #endregion BelegstatusChangesFailWorkItem
}
