/*
 * Deletes a document status as a UI work item. OnRunStarted opens a window with the delete view
 * and puts the selected status into the work item state. SaveEntry then reads the target status,
 * hides the window and moves every matching document to the target on a BackgroundWorker while a
 * waiting progress counts the steps. The completion handler checks again which documents still
 * carry the status: with none left the status is deleted, otherwise it is deactivated and a
 * failure work item is run. In both branches a filter update work item runs when filters refer to
 * the status, and a cancel on the progress pauses the worker loop until WaitingProgressCanceled
 * records the answer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.OpCodes;
using PeldeRel.Configuration.Interface.Services;
using PeldeRel.Configuration.Interface.Waiting;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.Interface.Services;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Workflow.Allgemein.Status
{
    /// <summary>
    /// Registered under this name; the workspace, smart part and action context it creates all
    /// belong to this instance and go away with Terminate.
    /// </summary>
    [WorkItem("PeldeRel.Configuration.Workflow.DokumentstatusDeleteWorkItem")]
    public sealed class DokumentstatusDeleteWorkItem : UIWorkItem
    {
        #region Variables

        /// <summary>
        /// The delete view created in OnRunStarted; ShellWorkspaceSmartPartClosing compares its
        /// platform object to tell this view's close from others.
        /// </summary>
        private ISmartPart smartPart;
        /// <summary>
        /// Created once in OnInitialized and passed unchanged with every activate, deactivate and
        /// remove event.
        /// </summary>
        private DokumentstatusDeleteActionContext actionContext;
        /// <summary>
        /// The status being deleted, resolved by name at construction; with ReturnDefault it can be
        /// null, and OnRunStarted calls Clone on it without a check.
        /// </summary>
        private readonly IStatus selectedStatus;
        /// <summary>
        /// Null when the workspace manager returns something that is not an IShellWorkspace; every
        /// use checks for that.
        /// </summary>
        private IShellWorkspace shellWorkspace;

        /// <summary>
        /// A single worker per instance; SaveEntry attaches its DoWork and RunWorkerCompleted
        /// handlers each time it runs.
        /// </summary>
        private readonly BackgroundWorker _worker = new BackgroundWorker();

        #endregion

        /// <summary>
        /// Setup
        /// </summary>
        /// <param name="selectedStatus">Selected data</param>
        /// <param name="saperionAccessController">Service for handling with SaperionAccess</param>
        /// <param name="dmsDataManger">Delivers general functions of data management</param>
        public DokumentstatusDeleteWorkItem([Dependency(Name = "DependencyResolutionLocatorKey.DokumentstatusSelectedRow", NotPresentBehavior = NotPresentBehavior.ReturnDefault)] IStatus selectedStatus,
                                 [ServiceDependency] ISaperionAccessController saperionAccessController, [ServiceDependency] IDmsDataManger dmsDataManger)
        {
            // Only stores the injected values; the view, workspace and action context are built
            // later by OnInitialized and OnRunStarted.
            this.selectedStatus = selectedStatus;

            this.SaperionAccessController = saperionAccessController;
            this.DmsDataManger = dmsDataManger;
        }

        #region EventTopics
        /// <summary>
        /// These three events are raised only when something subscribed, so with no listeners the
        /// lifecycle overrides do nothing beyond the base call.
        /// </summary>
        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        [EventPublication("topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

        [EventPublication("topic://IActionManager/RemoveActionContext")]
        public event EventHandler<ActionContextEventArgs> RemoveActionContext;
        #endregion

        #region Properties
        /// <summary>
        /// Used only for ChangeDokuStatusForDocument, which runs on the worker thread.
        /// </summary>
        private ISaperionAccessController SaperionAccessController { get; set; }
        private IDmsDataManger DmsDataManger { get; set; }
        #endregion

        #region UIWorkItem events

        protected override void OnInitialized()
        {
            using (DmsRecorder.RecordScope(Reasons.Soft, KonfigToolWorkflowModule.DokumentstatusDeleteWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
            {
                base.OnInitialized();
                // Must run before OnActivated, which publishes this context.
                this.actionContext = this.Items.AddNew<DokumentstatusDeleteActionContext>();
            }
        }

        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.Soft, KonfigToolWorkflowModule.DokumentstatusDeleteWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();

                var workspaceManager = this.Services.Get<IWorkspaceManager>();
                // Gets a new workspace under a random GUID name, so each run has its own window.
                this.shellWorkspace = workspaceManager.AddNewWorkspace(Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;

                if (this.shellWorkspace != null)
                {
                    ((Form)this.shellWorkspace.MainWindow.PlatformObject).Name = "DokumentstatusDeleteView";
                    // Closing the window by hand ends the work item through this handler.
                    this.shellWorkspace.SmartPartClosing += this.ShellWorkspaceSmartPartClosing;
                }

                var smartPartManager = this.Services.Get<ISmartPartManager>();
                this.smartPart = smartPartManager.AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.DokumentstatusDeleteView", this);

                // The view works from the clone in state, while SaveEntry keeps using the field
                // selectedStatus for the queries, the delete and the deactivate.
                this.State["PeldeRel.Configuration.DokumentstatusDeleteSelectedData"] = this.selectedStatus.Clone();

                // The view is shown only when both the workspace and the smart part exist;
                // otherwise the work item runs with no window.
                if (this.shellWorkspace != null && this.smartPart != null)
                {
                    this.shellWorkspace.Show(this.smartPart);
                }
            }
        }

        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Soft, KonfigToolWorkflowModule.DokumentstatusDeleteWorkItem, "OnActivated", "PeldeRel.Configuration", this))
            {
                base.OnActivated();
                // Arguments are the action context and two true flags; deactivate and remove below
                // pass the same values.
                if (this.ActivateActionContext != null)
                {
                    this.ActivateActionContext(this, new ActionContextEventArgs(this.actionContext, true, true));
                }
            }
        }

        protected override void OnDeactivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Soft, KonfigToolWorkflowModule.DokumentstatusDeleteWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
            {
                base.OnDeactivated();
                if (this.DeactivateActionContext != null)
                {
                    this.DeactivateActionContext(this, new ActionContextEventArgs(this.actionContext, true, true));
                }
            }
        }

        protected override void OnTerminated()
        {
            using (DmsRecorder.RecordScope(Reasons.Soft, KonfigToolWorkflowModule.DokumentstatusDeleteWorkItem, "OnTerminated", "PeldeRel.Configuration", this))
            {
                base.OnTerminated();
                if (this.RemoveActionContext != null)
                {
                    this.RemoveActionContext(this, new ActionContextEventArgs(this.actionContext, true, true));
                }
            }
        }
        #endregion


        /// <summary>
        /// Runs for every smart part closing in this workspace.
        /// </summary>
        private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.Soft, KonfigToolWorkflowModule.DokumentstatusDeleteWorkItem, "ShellWorkspaceSmartPartClosing", "PeldeRel.Configuration", this))
            {
                // Returns for other smart parts, and when the item is already terminated, so a
                // close that follows termination does not call Terminate again.
                if (e.SmartPart != this.smartPart.PlatformObject || this.Status == WorkItemStatus.Terminated)
                {
                    return;
                }

                this.Terminate();
            }
        }

        /// <summary>
        /// With no target status in state the whole move is skipped and the work item only
        /// terminates.
        /// </summary>
        public void SaveEntry()
        {
            using (DmsRecorder.RecordScope(Reasons.Soft, KonfigToolWorkflowModule.DokumentstatusDeleteWorkItem, "SaveNewEntry", "PeldeRel.Configuration", this))
            {
                // Reads the target status under its own state key; a missing value or one that is
                // not an IStatus gives null.
                IStatus selectedChangeStatus = this.State["PeldeRel.Configuration.DokumentstatusDeleteDocsMoveTo"] as IStatus;
                // Replaced by the worker through the out parameter of ChangeStatusInDocuments; the
                // closures capture the variable, so the completion handler sees the worker's list.
                var errorList = new List<IReturnFailChanges>();

                if (selectedChangeStatus != null)
                {
                    // The window is hidden before the documents are moved and is not shown again
                    // in this method.
                    if (this.shellWorkspace != null)
                        ((Form)this.shellWorkspace.MainWindow.PlatformObject).Visible = false;

                    // Document numbers are read once up front; their count is later passed as the
                    // total number of documents.
                    IList<string> dokuNrList = this.DmsDataManger.ExistDocumentsWithDokumentstatus(this.selectedStatus);

                    using (IWaitingProgress waitingProgress = this.Services.Get<IWaitingManager>().AddNewWaitingProgress(this))
                    {
                        // Needed for CancelAsync in WaitingProgressCanceled; without it
                        // CancelAsync throws.
                        this._worker.WorkerSupportsCancellation = true;

                        // The loop runs on a pool thread and reports only through the progress
                        // object.
                        this._worker.DoWork += (sender, e) =>
                                              this.ChangeStatusInDocuments(
                                                  dokuNrList, selectedChangeStatus, waitingProgress, out errorList);

                        // BackgroundWorker raises this on the thread that started it when that
                        // thread has a Windows Forms synchronization context, so it can open
                        // further work items.
                        this._worker.RunWorkerCompleted += (sender, e) =>
                        {
                            waitingProgress.Close();

                            // The outcome is decided by querying the data again, not by errorList,
                            // so a document counts as done only when it no longer carries the
                            // status.
                            IList<string> remainedDocList = this.DmsDataManger.ExistDocumentsWithDokumentstatus(this.selectedStatus);

                            if (remainedDocList.Count == 0)
                            {
                                // Deletion happens only when no document is left with the status.
                                this.DmsDataManger.DeleteDokumentstatus(this.selectedStatus);

                                // Filters whose "Document.DokuStatus" condition names the deleted
                                // status are counted; only when there is at least one does the
                                // filter update run.
                                if (this.Services.Get<IDmsDataManger>().GetFilterWhereStatusChange("Document.DokuStatus", this.selectedStatus.StatusBez).Count > 0)
                                {
                                    // These named dependencies exist only while the child runs:
                                    // they are registered just before Run and unregistered right
                                    // after it returns.
                                    var selectedStatusKey = this.Items.RegisterDependency(typeof (IStatus), "DependencyResolutionLocatorKey.DokumentstatusFilterUpdateOldStatus", this.selectedStatus);
                                    var directoryStatusKey = this.Items.RegisterDependency(typeof (IStatus), "DependencyResolutionLocatorKey.DokumentstatusFilterUpdateNewStatus", selectedChangeStatus);
                                    var oldValuesKey = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.DokumentstatusIsDeleteProcessStatus", "1");

                                    this.WorkItems.AddNew<DokumentstatusFilterUpdateWorkItem>("PeldeRel.Configuration.Workflow.DokumentstatusFilterUpdateWorkItem").Run();

                                    this.Items.UnregisterDependency(selectedStatusKey);
                                    this.Items.UnregisterDependency(oldValuesKey);
                                    this.Items.UnregisterDependency(directoryStatusKey);
                                }
                            }
                            else
                            {
                                // Example: 10 documents, the user confirms a cancel after 4 and 6
                                // remain; a marker entry with DokuNr "0" and ErrorType.Cancel is
                                // added to errorList.
                                if (waitingProgress.IsCanceled)
                                {
                                    errorList.Add(new ReturnFailChanges() { DokuNr = "0", Error = ErrorType.Cancel });
                                }

                                // With documents left the status cannot be deleted, so it is
                                // deactivated instead.
                                this.Services.Get<IDmsDataManger>().DeactivateDokumentstatus(this.selectedStatus);

                                var errorOldValuesKey = this.Items.RegisterDependency(typeof (IStatus), "DependencyResolutionLocatorKey.DokumentstatusChangesFailOldStatus", this.selectedStatus);
                                var errorNewValuesKey = this.Items.RegisterDependency(typeof (IStatus), "DependencyResolutionLocatorKey.DokumentstatusChangesFailNewStatus", selectedChangeStatus);
                                // Counts are passed as strings; in the example above this is "6",
                                // and the total registered two lines further down is "10".
                                var errorCountKey = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.DokumentstatusChangesFailCountOfFailedDocuments", remainedDocList.Count.ToString());
                                var errorListKey = this.Items.RegisterDependency(typeof(List<IReturnFailChanges>), "DependencyResolutionLocatorKey.DokumentstatusChangesFailErrorList", errorList);
                                var oldCountErrorKey = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.DokumentstatusChangesFailCountOfDocumentsKey", dokuNrList.Count.ToString());

                                // The "1" marks a run that comes from the delete process.
                                var oldValuesKey = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.DokumentstatusFailedIsDeleteProcessStatus", "1");

                                this.WorkItems.AddNew<DokumentstatusChangesFailWorkItem>("PeldeRel.Configuration.Workflow.DokumentstatusChangesFailWorkItem").Run();

                                this.Items.UnregisterDependency(errorOldValuesKey);
                                this.Items.UnregisterDependency(errorNewValuesKey);
                                this.Items.UnregisterDependency(errorCountKey);
                                this.Items.UnregisterDependency(errorListKey);
                                this.Items.UnregisterDependency(oldCountErrorKey);
                                this.Items.UnregisterDependency(oldValuesKey);

                                // The same filter check as the success branch, made after the
                                // failure view has run.
                                if (this.Services.Get<IDmsDataManger>().GetFilterWhereStatusChange("Document.DokuStatus", this.selectedStatus.StatusBez).Count > 0)
                                {
                                    errorOldValuesKey = this.Items.RegisterDependency(typeof(IStatus),
                                        "DependencyResolutionLocatorKey.DokumentstatusFilterUpdateOldStatus",
                                        this.selectedStatus);
                                    errorNewValuesKey = this.Items.RegisterDependency(typeof(IStatus),
                                        "DependencyResolutionLocatorKey.DokumentstatusFilterUpdateNewStatus",
                                        selectedChangeStatus);
                                    oldValuesKey = this.Items.RegisterDependency(typeof(string),
                                        "DependencyResolutionLocatorKey.DokumentstatusIsDeleteProcessStatus", "1");

                                    // In addition to the keys of the success branch, a
                                    // failed-process flag and both document counts are registered,
                                    // so the filter update gets the failure figures.
                                    var oldValuesKeyOfFailedProcess = this.Items.RegisterDependency(typeof(string),
                                        "DependencyResolutionLocatorKey.DokumentstatusFailedIsFailedProcess", "1");

                                    errorCountKey = this.Items.RegisterDependency(typeof(string),
                                        "DependencyResolutionLocatorKey.DokumentstatusFilterFailCountOfFailedDocuments",
                                        remainedDocList.Count.ToString());
                                    oldCountErrorKey = this.Items.RegisterDependency(typeof(string),
                                        "DependencyResolutionLocatorKey.DokumentstatusFilterFailCountOfDocumentsKey",
                                        dokuNrList.Count.ToString());

                                    this.WorkItems.AddNew<DokumentstatusFilterUpdateWorkItem>("PeldeRel.Configuration.Workflow.DokumentstatusFilterUpdateWorkItem").Run();

                                    this.Items.UnregisterDependency(errorOldValuesKey);
                                    this.Items.UnregisterDependency(oldValuesKeyOfFailedProcess);
                                    this.Items.UnregisterDependency(errorNewValuesKey);
                                    this.Items.UnregisterDependency(oldValuesKey);
                                    this.Items.UnregisterDependency(oldCountErrorKey);
                                    this.Items.UnregisterDependency(errorCountKey);
                                }   
                            }
                        };

                        // Both handlers are already attached when the worker starts here.
                        if (waitingProgress != null)
                        {
                            // Subscribed on every call to SaveEntry.
                            waitingProgress.Canceled += this.WaitingProgressCanceled;

                            this._worker.RunWorkerAsync();

                            // Shown after the worker has started, attached to the view when the
                            // smart part is a Control and otherwise with null.
                            waitingProgress.Show(this.smartPart as Control);
                        }
                    }
                }

                // Reached on every path, right after the progress has been shown, or at once when
                // there is no target status.
                this.Terminate();
            }
        }

        /// <summary>
        /// Works only through the progress object: it pauses while a cancel waits for an answer,
        /// and once a cancel is confirmed it leaves the remaining documents untouched.
        /// </summary>
        private void ChangeStatusInDocuments(IList<string> dokuNrList, IStatus status, IProgress progress, out List<IReturnFailChanges> errorList) 
        {
            using (DmsRecorder.RecordScope(Reasons.Soft, KonfigToolWorkflowModule.DokumentstatusDeleteWorkItem,
                "ChangeStatusInDocuments", "PeldeRel.Configuration", this))
            {
                // Starts a new list, so failures from an earlier run are not carried over.
                errorList = new List<IReturnFailChanges>();
                int proceeded = 0;
                
                // Dokumentstatus für jede Dokument-Nummer ändern
                foreach (string dokuId in dokuNrList)
                {
                    // A cancel sets IsCanceled and waits for an answer from
                    // WaitingProgressCanceled; this loop sleeps at least one second and then polls
                    // IsQuestionAnswered every second.
                    if (progress.IsCanceled)
                        while (true)
                        {
                            DmsRecorder.Record(Reasons.Debug, KonfigToolWorkflowModule.DokumentstatusDeleteWorkItem, "Warten ...");

                            System.Threading.Thread.Sleep(1000);
                            if (progress.IsQuestionAnswered)
                                break;
                        }

                    // While the run goes on, an earlier answer is cleared, so a later cancel
                    // waits for its own answer.
                    if (!progress.IsCanceled)
                        progress.IsQuestionAnswered = false;

                    // After "No" IsCanceled is false again and processing continues; after "Yes"
                    // it stays true, so this and every later document is skipped.
                    if (!progress.IsCanceled)
                    {
                        // Set on every pass; its value is the same each time.
                        progress.Maximum = dokuNrList.Count;

                        // Empty entries are not sent to the access controller, but they still
                        // count toward the progress.
                        if (!string.IsNullOrEmpty(dokuId))
                        {
                            IReturnFailChanges returnFailChange;

                            // Sets the document to the target by its StatusBez; any failure comes
                            // back through the out parameter.
                            this.SaperionAccessController.ChangeDokuStatusForDocument(status.StatusBez, dokuId, out returnFailChange);

                            // Only results with a document number count as failures; a null or
                            // numberless result means success.
                            if (returnFailChange != null && !string.IsNullOrEmpty(returnFailChange.DokuNr))
                            {
                                errorList.Add(returnFailChange);
                            }
                        }
                    
                        // Example: the third of 10 documents gives "3 von 10 Dokumenten sind
                        // bearbeitet".
                        progress.Text = ++proceeded + " von " + progress.Maximum + " Dokumenten sind bearbeitet";

                        progress.PerformStep();
                    }                
                }
            }
        }

        /// <summary>
        /// Raised by the waiting progress; the user's answer to message DMS90038 decides whether
        /// the document loop goes on.
        /// </summary>
        private void WaitingProgressCanceled(object sender, EventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.Soft, KonfigToolWorkflowModule.DokumentstatusDeleteWorkItem, "WaitingProgressCanceled", "PeldeRel.Configuration", this))
            {
                MessageResult result = this.Services.Get<IMessageManager>().Show<MessageResult>(this, "DMS90038");

                var currentWaitingProgress = sender as IWaitingProgress;
                // "No" resumes processing by clearing IsCanceled; the loop in
                // ChangeStatusInDocuments then leaves its wait and goes on.
                if (result == MessageResult.No && currentWaitingProgress != null)
                {
                    // Im Falle von "NEIN" wird der abgebrochene Prozess(Delete) weiter gemacht 
                    currentWaitingProgress.IsCanceled = false;
                    // Set after IsCanceled is cleared, so the waiting loop already sees the
                    // cleared flag when it breaks out.
                    currentWaitingProgress.IsQuestionAnswered = true;

                    return;

                }

                // Im Falle von "JA" wird der ganze Prozess (Ändern von Dokument-Statut) abgebrochen
                if (currentWaitingProgress != null)
                {
                    // On any answer other than "No", IsCanceled stays set, so the loop skips the
                    // rest once it leaves its wait.
                    currentWaitingProgress.IsQuestionAnswered = true;
                }

                // Only sets CancellationPending on the worker; the document loop stops through the
                // progress flags, not through this call.
                this._worker.CancelAsync();

            }
        }

        /// <summary>
        /// Ends the work item without changing any document or status.
        /// </summary>
        public void Close()
        {
            using (DmsRecorder.RecordScope(Reasons.Soft, KonfigToolWorkflowModule.DokumentstatusDeleteWorkItem, "Close", "PeldeRel.Configuration", this))
            {
                this.Terminate();
            }
        }
    }
}
