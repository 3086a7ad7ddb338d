/*
 * Renames a document status as a dialog work item. The view edits a copy of the selected status,
 * and SaveEntry stores that copy as a new status. A BackgroundWorker then gives each document that
 * still carries the old status the new one, while a waiting progress shows the count and lets the
 * user cancel. When the worker completes, the handler checks again which documents still carry the
 * old status. It deletes the old status or deactivates it, opens child work items for failed
 * documents and for filters that use the old name, and terminates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.OpCodes;
using PeldeRel.Configuration.Interface.Services;
using PeldeRel.Configuration.Interface.Waiting;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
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
    /// Registered under this name so the configuration tool can create it; it is created with the
    /// selected grid row already registered as a dependency.
    /// </summary>
    [WorkItem("PeldeRel.Configuration.Workflow.DokumentstatusRenameWorkItem")]
    public sealed class DokumentstatusRenameWorkItem : UIWorkItem
    {
        #region Variablen
        /// <summary>
        /// The status as it was before renaming. Every lookup of affected documents, and every
        /// delete or deactivate call, uses this object and never the edited copy.
        /// </summary>
        private readonly IStatus selectedStatus;
        private ISmartPart smartPart;
        private IShellWorkspace shellWorkspace;
        /// <summary>
        /// Created in OnInitialized and passed to the action manager on every activation and
        /// deactivation, so the same context instance is switched on and off.
        /// </summary>
        private DokumentstatusRenameActionContext actionContext;
        /// <summary>
        /// One worker per work item. SaveEntry adds its DoWork and RunWorkerCompleted handlers, and
        /// WaitingProgressCanceled calls CancelAsync on it.
        /// </summary>
        private readonly BackgroundWorker worker = new BackgroundWorker();
        #endregion

        #region Events
        /// <summary>
        /// Event notification for activation action context
        /// </summary>
        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        /// <summary>
        /// Event notification for deactivation action context
        /// </summary>
        [EventPublication("topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;
        #endregion

        #region Properties
        private ISaperionAccessController SaperionAccessController { get; set; }

        private IDmsDataManger DmsDataManger { get; set; }
        #endregion
        #region Constructor

        /// <summary>
        /// The selected status is required; if no dependency is registered under the key, the
        /// object builder throws instead of building a work item without a status.
        /// </summary>
        public DokumentstatusRenameWorkItem([Dependency(Name = "DependencyResolutionLocatorKey.DokumentstatusSelectedRow", NotPresentBehavior = NotPresentBehavior.ThrowException)] IStatus selectedStatus , [ServiceDependency] ISaperionAccessController saperionAccessController, [ServiceDependency]IDmsDataManger dmsDataManger)
        {
            this.selectedStatus = selectedStatus;
            SaperionAccessController = saperionAccessController;
            DmsDataManger = dmsDataManger;
        }
        #endregion

        #region Methods
        protected override void OnInitialized()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, KonfigToolWorkflowModule.DokumentstatusRenameWorkItem,
                nameof(OnInitialized), "PeldeRel.Configuration", this))
            {
                base.OnInitialized();
                // Created in OnInitialized rather than in the constructor, so it is in the Items
                // collection before OnActivated publishes it.
                actionContext = Items.AddNew<DokumentstatusRenameActionContext>();
            }
        }

        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, KonfigToolWorkflowModule.DokumentstatusRenameWorkItem,
                nameof(OnRunStarted), "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();

                var workspaceManager = Services.Get<IWorkspaceManager>();
                // Each run gets its own SDI workspace under a new GUID name, so several rename
                // dialogs do not share a window.
                shellWorkspace =
                    workspaceManager.AddNewWorkspace(System.Guid.NewGuid().ToString(),
                        typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;
                if (shellWorkspace != null)
                {
                    ((Form)shellWorkspace.MainWindow.PlatformObject).Name = "DokumentstatusRenameView";
                    // Closing the window with its close button reaches
                    // ShellWorkspaceSmartPartClosing, which terminates the work item.
                    shellWorkspace.SmartPartClosing += this.ShellWorkspaceSmartPartClosing;
                }
                smartPart =
                    Services.Get<ISmartPartManager>()
                        .AddNewSmartPart(System.Guid.NewGuid().ToString(),
                            "PeldeRel.Configuration.Presentation.DokumentstatusRenameView", this);

                // SaveEntry later reads the edited entry from this State key, while selectedStatus
                // keeps standing for the old status in every lookup.
                State["PeldeRel.Configuration.DokumentstatusRenameEntryData"] = selectedStatus.Clone();
            
                // The view is shown only when both the workspace cast and the smart part creation
                // succeeded; otherwise the work item runs without a visible window.
                if (shellWorkspace != null && smartPart != null)
                {
                    shellWorkspace.Show(smartPart);
                }
            }
        }

        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, KonfigToolWorkflowModule.DokumentstatusRenameWorkItem,
                nameof(OnActivated), "PeldeRel.Configuration", this))
            {
                base.OnActivated();

                // Publishes the context with both flags set to true, so the action manager enables
                // this dialog's actions while it is active.
                ActivateActionContext?.Invoke(this, new ActionContextEventArgs(actionContext, true, true));
            }
        }

        protected override void OnDeactivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, KonfigToolWorkflowModule.DokumentstatusRenameWorkItem,
                nameof(OnDeactivated), "PeldeRel.Configuration", this))
            {
                base.OnDeactivated();

                // Mirrors OnActivated with the same context instance, so the actions are withdrawn
                // when another work item gets focus.
                DeactivateActionContext?.Invoke(this, new ActionContextEventArgs(actionContext, true, true));
            }
        }

        private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, KonfigToolWorkflowModule.DokumentstatusRenameWorkItem,
                nameof(ShellWorkspaceSmartPartClosing), "PeldeRel.Configuration", this))
            {
                // Other smart parts closing in the same workspace are ignored. The status check
                // stops a second Terminate when closing is itself caused by termination.
                if (e.SmartPart != smartPart.PlatformObject || Status == WorkItemStatus.Terminated)
                {
                    return;
                }

                Terminate();
            }
        }

        /// <summary>
        /// Started from the view's save action. It either rejects a name that already exists, or
        /// starts the background rename and later does the cleanup in the completion handler.
        /// </summary>
        public void SaveEntry()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, KonfigToolWorkflowModule.DokumentstatusRenameWorkItem,
                "SaveNewEntry", "PeldeRel.Configuration", this))
            {

                // This is the edited copy placed in State by OnRunStarted. If it is missing or not
                // an IStatus, nothing is saved and the method goes straight to Terminate.
                IStatus dokumentstatus = State["PeldeRel.Configuration.DokumentstatusRenameEntryData"] as IStatus;
                // Replaced when ChangeStatusInDocuments assigns its out parameter. The DoWork
                // lambda writes to this captured local, so the completion handler sees the
                // worker's list.
                List<IReturnFailChanges> errorList =  new List<IReturnFailChanges>();
                
                if (dokumentstatus != null)
                {
                    // Document numbers are collected before any change, so the list fixes the
                    // total that the progress counts against and that is passed to the failure
                    // report as the document count.
                    IList<string> dokuNrList = DmsDataManger.ExistDocumentsWithDokumentstatus(selectedStatus);
                    // A new name that already exists as a status is rejected with message
                    // DMS90045. In that case the method returns without terminating, so the user
                    // can edit the name again.
                    if (!Services.Get<IDmsDataManger>().ExistDokumentstatus((dokumentstatus)))
                    {
                        // These fixed names are the built-in standard statuses. Renaming to one of
                        // them marks the new status as standard ("1") and shows message DMS90047
                        // with that name; any other name is stored as "0".
                        if (dokumentstatus.StatusBez == "vorindiziert" || dokumentstatus.StatusBez == "offen" ||
                            dokumentstatus.StatusBez == "in Bearbeitung" || dokumentstatus.StatusBez == "zu prüfen" ||
                            dokumentstatus.StatusBez == "zur Unterschrift" || dokumentstatus.StatusBez == "zu Postausgang" ||
                            dokumentstatus.StatusBez == "Abholung" || dokumentstatus.StatusBez == "erledigt" ||
                            dokumentstatus.StatusBez == "löschen" || dokumentstatus.StatusBez == "zu buchen")
                        {
                            dokumentstatus.StatusStandard = "1";
                            ((Form)shellWorkspace.MainWindow.PlatformObject).Visible = false;
                            Services.Get<IMessageManager>()
                                .Show(this, "DMS90047", dokumentstatus.StatusBez);
                        }
                        else
                        {
                            dokumentstatus.StatusStandard = "0";
                        }

                        if (shellWorkspace != null)
                        {
                            ((Form)shellWorkspace.MainWindow.PlatformObject).Visible = false;
                        }

                        // The waiting progress is disposed when this block ends, but the
                        // completion handler still calls Close on it. The handler relies on the
                        // captured reference, not on the using scope.
                        using (IWaitingProgress waitingProgress = Services.Get<IWaitingManager>()
                            .AddNewWaitingProgress(this))
                        {
                            worker.WorkerSupportsCancellation = true;
                            // Runs on a thread pool thread, so ChangeStatusInDocuments must not
                            // touch the window. It only updates the progress object and the
                            // captured errorList.
                            worker.DoWork += (sender, e) =>
                            {
                                ChangeStatusInDocuments(dokuNrList, dokumentstatus, waitingProgress, out errorList);
                            };
                            // Runs after DoWork ends, whether it finished or was cancelled.
                            // Cancelled runs take the same path, because the decision below
                            // depends only on the document count that is queried again.
                            worker.RunWorkerCompleted += (sender, e) =>
                            {
                                waitingProgress.Close();
                                if (e.Error != null)
                                {
                                    DmsRecorder.Record(Reasons.Entry, KonfigToolWorkflowModule.DokumentstatusRenameWorkItem,
                                        e.Error.ToString());
                                    return;
                                }
                                // The query runs again after the run instead of counting
                                // errorList, so documents skipped by cancellation also count as
                                // not moved. Example: 10 found, 4 changed before cancel, gives
                                // result.Count 6.
                                var result = DmsDataManger.ExistDocumentsWithDokumentstatus(selectedStatus);
                                if (result.Count == 0)
                                {
                                    // With no document left on the old status, it can be removed
                                    // completely. Filters are only updated if any filter on
                                    // Document.DokuStatus still names the old status.
                                    DmsDataManger.DeleteDokumentstatus(selectedStatus);
                                    if (this.Services.Get<IDmsDataManger>()
                                        .GetFilterWhereStatusChange("Document.DokuStatus",
                                            selectedStatus.StatusBez).Count > 0)
                                    {
                                        // The old and new status are registered under fixed keys
                                        // before Run, so the filter update work item can resolve
                                        // them as dependencies. They are unregistered right after
                                        // Run returns.
                                        DependencyResolutionLocatorKey oldStatus = this.Items.RegisterDependency(
                                            typeof(IStatus),
                                            "DependencyResolutionLocatorKey.DokumentstatusFilterUpdateOldStatus",
                                            selectedStatus);
                                        DependencyResolutionLocatorKey newStatus = this.Items.RegisterDependency(
                                            typeof(IStatus),
                                            "DependencyResolutionLocatorKey.DokumentstatusFilterUpdateNewStatus",
                                            dokumentstatus);
                                        this.WorkItems
                                            .AddNew<DokumentstatusFilterUpdateWorkItem>(
                                                "PeldeRel.Configuration.Workflow.DokumentstatusFilterUpdateWorkItem").Run();
                                        this.Items.UnregisterDependency(oldStatus);
                                        this.Items.UnregisterDependency(newStatus);

                                    }
                                }
                                else
                                {
                                    // At least one document still has the old status, so it cannot
                                    // be deleted; it is deactivated instead and stays assigned to
                                    // those documents.
                                    this.Services.Get<IDmsDataManger>()
                                        .DeactivateDokumentstatus(selectedStatus);
                                    // A cancelled run gets one extra error entry with document
                                    // number "0" and type Canceled, so the failure report can show
                                    // that the run was stopped and not only that documents failed.
                                    if (waitingProgress.IsCanceled)
                                    {
                                        errorList.Add(new ReturnFailChanges
                                        {
                                            DokuNr = "0",
                                            Error = ErrorType.Canceled
                                        });
                                    }

                                    this.Services.Get<IDmsDataManger>()
                                        .DeactivateDokumentstatus(selectedStatus);
                                    DependencyResolutionLocatorKey oldStatus = this.Items.RegisterDependency(
                                        typeof(IStatus),
                                        "DependencyResolutionLocatorKey.DokumentstatusChangesFailOldStatus",
                                        selectedStatus);
                                    DependencyResolutionLocatorKey newStatus = this.Items.RegisterDependency(
                                        typeof(IStatus),
                                        "DependencyResolutionLocatorKey.DokumentstatusChangesFailNewStatus",
                                        dokumentstatus);
                                    // Counts are passed as strings: failed means documents still
                                    // on the old status after the run, and the total is the size
                                    // of the list taken before the run.
                                    DependencyResolutionLocatorKey countOfFailedDocuments =
                                        this.Items.RegisterDependency(typeof(string),
                                            "DependencyResolutionLocatorKey.DokumentstatusChangesFailCountOfFailedDocuments",
                                            result.Count.ToString());
                                    DependencyResolutionLocatorKey errors = this.Items.RegisterDependency(
                                        typeof(List<IReturnFailChanges>),
                                        "DependencyResolutionLocatorKey.DokumentstatusChangesFailErrorList",
                                        errorList);
                                    DependencyResolutionLocatorKey countOfDocuments = this.Items.RegisterDependency(
                                        typeof(string),
                                        "DependencyResolutionLocatorKey.DokumentstatusChangesFailCountOfDocumentsKey",
                                        dokuNrList.Count.ToString());
                                    // The failure report is run before the filter update, and its
                                    // five keys are unregistered before the filter keys are
                                    // registered again under the same old and new status names.
                                    this.WorkItems
                                        .AddNew<DokumentstatusChangesFailWorkItem>(
                                            "PeldeRel.Configuration.Workflow.DokumentstatusChangesFailWorkItem").Run();
                                    this.Items.UnregisterDependency(oldStatus);
                                    this.Items.UnregisterDependency(newStatus);
                                    this.Items.UnregisterDependency(countOfFailedDocuments);
                                    this.Items.UnregisterDependency(errors);
                                    this.Items.UnregisterDependency(countOfDocuments);

                                    if (this.Services.Get<IDmsDataManger>()
                                        .GetFilterWhereStatusChange("Document.DokuStatus",
                                            selectedStatus.StatusBez).Count > 0)
                                    {
                                        oldStatus = this.Items.RegisterDependency(
                                            typeof(IStatus),
                                            "DependencyResolutionLocatorKey.DokumentstatusFilterUpdateOldStatus",
                                            selectedStatus);
                                        newStatus = this.Items.RegisterDependency(
                                            typeof(IStatus),
                                            "DependencyResolutionLocatorKey.DokumentstatusFilterUpdateNewStatus",
                                            dokumentstatus);
                                        // With these extra flags ("0" for not a delete process,
                                        // "1" for a failed process) plus the counts, the same
                                        // filter update work item knows the old status was kept
                                        // rather than deleted.
                                        DependencyResolutionLocatorKey isDeleteProcessStatus =
                                            this.Items.RegisterDependency(typeof(string),
                                                "DependencyResolutionLocatorKey.DokumentstatusIsDeleteProcessStatus",
                                                "0");
                                        DependencyResolutionLocatorKey isFailedProcess =
                                            this.Items.RegisterDependency(typeof(string),
                                                "DependencyResolutionLocatorKey.DokumentstatusFailedIsFailedProcess",
                                                "1");
                                        countOfFailedDocuments =
                                            this.Items.RegisterDependency(typeof(string),
                                                "DependencyResolutionLocatorKey.DokumentstatusFilterFailCountOfFailedDocuments",
                                                result.Count.ToString());
                                        countOfDocuments = this.Items.RegisterDependency(
                                            typeof(string),
                                            "DependencyResolutionLocatorKey.DokumentstatusFilterFailCountOfDocumentsKey",
                                            dokuNrList.Count.ToString());
                                        this.WorkItems
                                            .AddNew<DokumentstatusFilterUpdateWorkItem>(
                                                "PeldeRel.Configuration.Workflow.DokumentstatusFilterUpdateWorkItem").Run();
                                        this.Items.UnregisterDependency(oldStatus);
                                        this.Items.UnregisterDependency(isDeleteProcessStatus);
                                        this.Items.UnregisterDependency(newStatus);
                                        this.Items.UnregisterDependency(isFailedProcess);
                                        this.Items.UnregisterDependency(countOfFailedDocuments);
                                        this.Items.UnregisterDependency(countOfDocuments);
                                    }
                                }
                                return;
                            };
                            // The worker is started and the progress shown only when the waiting
                            // manager returned a progress; without one, no status change runs.
                            if (waitingProgress != null)
                            {
                                // Subscribed before the worker starts, so a cancel request made
                                // while the first document is processed already reaches the
                                // confirmation question.
                                waitingProgress.Canceled += WaitingProgressCanceled;
                                worker.RunWorkerAsync();
                                waitingProgress.Show(smartPart as Control);
                            }
                        }
                    }
                    else
                    {
                        Services.Get<IMessageManager>()
                            .Show(this, "DMS90045");
                        return;
                    }
                }
                // Reached after the worker was started and Show returned, or right away when no
                // edited entry was found in State. The name-exists branch never gets here.
                Terminate();
            }
        }

        /// <summary>
        /// Runs on the worker thread. It creates the new status once, then changes each listed
        /// document through the access controller and collects every change that returns a document
        /// number as an error.
        /// </summary>
        private void ChangeStatusInDocuments(IList<string> dokuNrList, IStatus status, IProgress progress, out List<IReturnFailChanges> errorList)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, KonfigToolWorkflowModule.DokumentstatusRenameWorkItem,
                nameof(ChangeStatusInDocuments), "PeldeRel.Configuration", this))
            {
                // Assigned first so the caller always gets a list, empty when there are no
                // documents or none failed.
                errorList = new List<IReturnFailChanges>();

                var processedDocumentsCount = 0;

                // The new status is added before the first document is changed, so each document
                // is moved to a status that already exists, even if the list is empty.
                DmsDataManger.AddNewDokumentstatus(status);
                foreach (var dokuNr in dokuNrList)
                {
                    // When a cancel is pending, the thread polls once per second until
                    // WaitingProgressCanceled has the user's answer. Without this wait the loop
                    // would read IsCanceled before the user decided.
                    if (progress.IsCanceled)
                    {
                        do
                        {
                            DmsRecorder.Record(Reasons.Entry, KonfigToolWorkflowModule.DokumentstatusRenameWorkItem,
                                "Warten ...");
                            System.Threading.Thread.Sleep(1000);
                        } while (!progress.IsQuestionAnswered);
                        // When the run goes on, the answer is cleared, so a later cancel waits
                        // for its own.
                        if (!progress.IsCanceled)
                        {
                            progress.IsQuestionAnswered = false;
                        }
                    }

                    // After a confirmed cancel, this check fails for every remaining number. The
                    // loop still runs to the end of the list, but it changes and counts nothing
                    // more.
                    if (!progress.IsCanceled)
                    {
                        // Set to the full list size, so the progress bar range matches the number
                        // of steps taken below.
                        progress.Maximum = dokuNrList.Count;

                        // Empty or null numbers are skipped without a call, but they still count
                        // as a processed step below.
                        if (!string.IsNullOrEmpty(dokuNr))
                        {
                            IReturnFailChanges errorChange;
                            SaperionAccessController.ChangeDokuStatusForDocument(status.StatusBez, dokuNr,
                                out errorChange);
                            // An error object with an empty document number is not treated as a
                            // failure and is dropped.
                            if (errorChange != null && !string.IsNullOrEmpty(errorChange.DokuNr))
                            {
                                errorList.Add(errorChange);
                            }
                        }


                        // Shows the running count against the total, for example "3 von 10
                        // Dokumenten sind bearbeitet" after the third of ten documents.
                        progress.Text = ++processedDocumentsCount + " von " + progress.Maximum +
                                        " Dokumenten sind bearbeitet";
                        progress.PerformStep();
                    }
                }
            }
        }

        /// <summary>
        /// Raised by the waiting progress when the user asks to cancel. It asks the question
        /// DMS90038 and then releases the waiting loop in ChangeStatusInDocuments in both cases.
        /// </summary>
        private void WaitingProgressCanceled(object sender, System.EventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, KonfigToolWorkflowModule.DokumentstatusRenameWorkItem,
                nameof(WaitingProgressCanceled), "PeldeRel.Configuration", this))
            {
                var result = Services.Get<IMessageManager>()
                    .Show<MessageResult>(this, "DMS90038");
                IWaitingProgress progress = sender as IWaitingProgress;
                // Answering No takes back the cancel by clearing IsCanceled, so the worker goes on
                // with the next document.
                if (result == MessageResult.No && progress != null)
                {
                    progress.IsCanceled = false;
                    progress.IsQuestionAnswered = true;
                    return;
                }

                // Any other answer, or a sender that is not an IWaitingProgress, leaves IsCanceled
                // as it was and requests cancellation of the worker.
                if (progress != null)
                    progress.IsQuestionAnswered = true;

                // The worker loop does not read CancellationPending; it stops changing documents
                // through progress.IsCanceled, and this call only marks the worker as cancelled.
                this.worker.CancelAsync();
            }
        }

        /// <summary>
        /// Called from the view to leave without saving. Terminating fires no save, so the status
        /// and its documents stay unchanged.
        /// </summary>
        public void Close()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, KonfigToolWorkflowModule.DokumentstatusRenameWorkItem,
                nameof(Close), "PeldeRel.Configuration", this))
            {
                Terminate();
            }
        }

        #endregion
    }
}
