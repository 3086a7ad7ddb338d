/*
 * Shows the documents whose status change failed. The old and new status, both counts, the error
 * list and a delete-process flag arrive through named dependencies. OnInitialized creates the
 * action context. OnRunStarted opens a separate SDI window, adds the view smart part and copies
 * the filter data and the injected values into State under fixed keys before showing the view.
 * Activation, deactivation and termination each publish an action-context event carrying that one
 * context instance. Closing the view's smart part, or calling Close, terminates the work item.
 */
using System;
using System.Collections.Generic;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Workflow.Allgemein.Status
{
    /// <summary>
    /// UIWorkItem zur Anzeige fehlgeschlagener Dokumentstatus-Änderungen
    /// </summary>
    [WorkItem(@"PeldeRel.Configuration.Workflow.DokumentstatusFilterUpdateWorkItem")]
    public sealed class DokumentstatusChangesFailWorkItem : UIWorkItem
    {
        /// <summary>
        /// Set in OnRunStarted; the closing handler compares its PlatformObject with the closing
        /// smart part, so other smart parts in the workspace are ignored.
        /// </summary>
        private ISmartPart smartPart;
        /// <summary>
        /// Created in OnInitialized and passed unchanged in all three action-context events, so
        /// those events refer to the same instance.
        /// </summary>
        private DokumentstatusChangesFailActionContext actionContext;
        private readonly IStatus oldStatus;
        private readonly IStatus newStatus;
        private readonly List<IReturnFailChanges> errorList;
        /// <summary>
        /// The counts and the delete-process flag are kept as strings and passed through to State
        /// without parsing.
        /// </summary>
        private readonly string countOfDocuments;
        private readonly string countOfFailedDocuments;
        private readonly string isDeleteProcess;

        /// <summary>
        /// Each argument is resolved by its named key, and ReturnDefault lets an unregistered key
        /// yield a default value instead of failing. OnRunStarted reads oldStatus.StatusBez and
        /// clones both statuses, so those two must actually be supplied.
        /// </summary>
        public DokumentstatusChangesFailWorkItem([Dependency(Name = @"DependencyResolutionLocatorKey.DokumentstatusChangesFailOldStatus", NotPresentBehavior = NotPresentBehavior.ReturnDefault)]
            IStatus oldStatus,
            [Dependency(Name = @"DependencyResolutionLocatorKey.DokumentstatusChangesFailNewStatus", NotPresentBehavior = NotPresentBehavior.ReturnDefault)]
            IStatus newStatus,
            [Dependency(Name = @"DependencyResolutionLocatorKey.DokumentstatusChangesFailCountOfFailedDocuments", NotPresentBehavior = NotPresentBehavior.ReturnDefault)]
            string countOfFailedDocuments,
            [Dependency(Name = @"DependencyResolutionLocatorKey.DokumentstatusChangesFailErrorList", NotPresentBehavior = NotPresentBehavior.ReturnDefault)]
            List<IReturnFailChanges> errorList,
            [Dependency(Name = @"DependencyResolutionLocatorKey.DokumentstatusChangesFailCountOfDocumentsKey", NotPresentBehavior = NotPresentBehavior.ReturnDefault)]
            string countOfDocuments,
            [Dependency(Name = @"DependencyResolutionLocatorKey.DokumentstatusFailedIsDeleteProcessStatus", NotPresentBehavior = NotPresentBehavior.ReturnDefault)]
            string isDeleteProcess)
        {
            this.newStatus = newStatus;
            this.oldStatus = oldStatus;
            this.countOfFailedDocuments = countOfFailedDocuments;
            this.errorList = errorList;
            this.countOfDocuments = countOfDocuments;
            this.isDeleteProcess = isDeleteProcess;
        }

        /// <summary>
        /// Tritt ein, wenn der ActionContext aktiviert wird
        /// </summary>
        [EventPublication(@"topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        /// <summary>
        /// Tritt ein, wenn der ActionContext deaktiviert wird
        /// </summary>
        [EventPublication(@"topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

        /// <summary>
        /// Tritt ein, wenn der ActionContext entfernt wird
        /// </summary>
        [EventPublication(@"topic://IActionManager/RemoveActionContext")]
        public event EventHandler<ActionContextEventArgs> RemoveActionContext;

        /// <summary>
        /// Bei Initialisierung
        /// </summary>
        protected override void OnInitialized()
        {
            using (DmsRecorder.RecordScope(Reasons.Verbose, OpCodes.KonfigToolWorkflowModule.DokumentstatusChangesFailWorkItem, @"OnInitialized", @"PeldeRel.Configuration", this, new object[0]))
            {
                base.OnInitialized();
                // Items.AddNew creates the context inside this work item, so it exists before
                // OnActivated raises the first event.
                actionContext = Items.AddNew<DokumentstatusChangesFailActionContext>();
            }
        }

        /// <summary>
        /// Bei Start der Ausführung
        /// </summary>
        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.Verbose, OpCodes.KonfigToolWorkflowModule.DokumentstatusChangesFailWorkItem, @"OnRunStarted", @"PeldeRel.Configuration", this, new object[0]))
            {
                base.OnRunStarted();
                // Each run gets a new workspace with a fresh GUID id. If the result is not an
                // IShellWorkspace, the as-cast yields null, and the window is neither named,
                // hooked to the closing handler nor shown.
                var shellWorkspace = Services.Get<IWorkspaceManager>().AddNewWorkspace(Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;
                if (shellWorkspace != null)
                {
                    ((System.Windows.Forms.Form)shellWorkspace.MainWindow.PlatformObject).Name = "DokumentstatusChangesFailView";
                    // Without this subscription, closing the window would leave the work item
                    // running.
                    shellWorkspace.SmartPartClosing += ShellWorkspaceSmartPartClosing;
                }

                // The view is looked up by its type name and given a unique GUID id; it is created
                // before State is filled, but Show only happens after all values are stored.
                smartPart = Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), @"PeldeRel.Configuration.Presentation.DokumentstatusChangesFailView", this);
                // The filter is built for the field Document.DokuStatus with the old status's
                // StatusBez, so the view sees the documents still holding the old status.
                State[@"PeldeRel.Configuration.DokumentstatusChangesFailFilterData"] = Services.Get<IDmsDataManger>().GetFilterWhereStatusChange(@"Document.DokuStatus", this.oldStatus.StatusBez);
                // The Clone() results are stored rather than the injected instances.
                State[@"PeldeRel.Configuration.DokumentstatusChangesFailOldStatus"] = this.oldStatus.Clone();
                State[@"PeldeRel.Configuration.DokumentstatusChangesFailNewStatus"] = this.newStatus.Clone();
                State[@"PeldeRel.Configuration.DokumentstatusChangesFailCountOfFailedDocuments"] = this.countOfFailedDocuments;
                // Unlike the statuses, the error list is stored as the same reference, so changes
                // to it are visible through State.
                State[@"PeldeRel.Configuration.DokumentstatusChangesFailErrorList"] = this.errorList;
                State[@"PeldeRel.Configuration.DokumentstatusChangesFailCountOfDocuments"] = this.countOfDocuments;
                State[@"PeldeRel.Configuration.DokumentstatusFailedIsDeleteProcess"] = this.isDeleteProcess;
                // Show needs both the window and the view; if either is missing, nothing is
                // displayed.
                if (shellWorkspace != null && smartPart != null)
                {
                    shellWorkspace.Show(smartPart);
                }
            }
        }

        /// <summary>
        /// Bei Aktivieren des WorkItems
        /// </summary>
        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Verbose, OpCodes.KonfigToolWorkflowModule.DokumentstatusChangesFailWorkItem, @"OnActivated", @"PeldeRel.Configuration", this, new object[0]))
            {
                base.OnActivated();
                // Copying the event to a local before the null check keeps a handler removed
                // between check and call from causing a null invocation.
                var activateEvent = ActivateActionContext;
                if (activateEvent != null)
                {
                    activateEvent(this, new ActionContextEventArgs(actionContext, true, true));
                }
            }
        }

        /// <summary>
        /// Bei Deaktivieren des WorkItems
        /// </summary>
        protected override void OnDeactivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Verbose, OpCodes.KonfigToolWorkflowModule.DokumentstatusChangesFailWorkItem, @"OnDeactivated", @"PeldeRel.Configuration", this, new object[0]))
            {
                base.OnDeactivated();
                // Same local-copy pattern as activation; the context is announced as deactivated
                // after the base work item has deactivated.
                var deactivateEvent = DeactivateActionContext;
                if (deactivateEvent != null)
                {
                    deactivateEvent(this, new ActionContextEventArgs(actionContext, true, true));
                }
            }
        }

        /// <summary>
        /// Bei Terminierung
        /// </summary>
        protected override void OnTerminated()
        {
            using (DmsRecorder.RecordScope(Reasons.Verbose, OpCodes.KonfigToolWorkflowModule.DokumentstatusChangesFailWorkItem, @"OnTerminated", @"PeldeRel.Configuration", this, new object[0]))
            {
                base.OnTerminated();
                // Termination removes the context from the action manager after base termination,
                // whether it came from the window closing or from Close.
                var removeEvent = RemoveActionContext;
                if (removeEvent != null)
                {
                    removeEvent(this, new ActionContextEventArgs(actionContext, true, true));
                }
            }
        }

        /// <summary>
        /// Bei Schließen des Smartparts
        /// </summary>
        /// <param name="sender">Auslöser</param>
        /// <param name="e">Event-Argumente</param>
        private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.Verbose, OpCodes.KonfigToolWorkflowModule.DokumentstatusChangesFailWorkItem, @"ShellWorkspaceSmartPartClosing", @"PeldeRel.Configuration", this, new object[0]))
            {
                // Returns early when a different smart part is closing, or when the work item is
                // already terminated, so Terminate is never called twice from here.
                if (e.SmartPart != smartPart.PlatformObject || Status == WorkItemStatus.Terminated)
                {
                    return;
                }

                Terminate();
            }
        }

        /// <summary>
        /// Schließt die Ansicht
        /// </summary>
        public void Close()
        {
            // Ends the work item the same way as closing the window, which in turn runs
            // OnTerminated and publishes RemoveActionContext.
            Terminate();
        }
    }
}
