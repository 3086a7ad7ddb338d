/*
 * Runs a dialog for creating or changing an IArpOrdner. The constructor clones the Ordner it is
 * given into previousValues, so later edits can be compared with the original. OnRunStarted opens
 * a new workspace and view and puts the Bereich collection and the Zugriffsliste into State. It
 * also puts the Ordner there, and when none was passed it obtains a new one and sets newEntry.
 * SaveChanges reads the Ordner back from State, validates it, and then either adds it or modifies
 * it, which may update the affected documents on a BackgroundWorker with a cancellable waiting
 * progress. The lifecycle overrides publish activate, deactivate and remove events that carry the
 * action context created in OnInitialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface.Business.ARP;
using PeldeRel.Configuration.Interface.OpCodes;
using PeldeRel.Configuration.Interface.Waiting;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Collections;
using Torderel.Framework.EventModel;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Workflow
{
    /// <summary>
    /// Workitem to manage ARP Ordner.
    /// </summary>
    public sealed class AblagestrukturNewEditOrdnerWorkItem : UIWorkItem
    {
        /// <summary>
        /// Created in OnInitialized and passed in all three published action-context events, so
        /// events raised before initialization would carry null.
        /// </summary>
        private AblagestrukturNewEditOrdnerActionContext actionContext;
        /// <summary>
        /// Backing field for the ArpManager property, which resolves the service on first access
        /// and then reuses it.
        /// </summary>
        private IArpManager arpManager;

        /// <summary>
        /// Null when no Ordner was injected until OnRunStarted replaces it with the one from
        /// GetOrdner(null).
        /// </summary>
        private IArpOrdner selectedOrdner;

        /// <summary>
        /// Set only when OnRunStarted creates the Ordner; SaveChanges uses it to choose between
        /// AddOrdner and the modify path.
        /// </summary>
        private bool newEntry = false;

        private ISmartPart smartPart;

        /// <summary>
        /// Snapshot of the injected Ordner before any editing; null for new entries, and read only
        /// on the modify path.
        /// </summary>
        private readonly IArpOrdner previousValues;
        /// <summary>
        /// One worker per work item; SaveChanges enables cancellation before any cancel handler is
        /// attached, and WaitingProgressCanceled calls CancelAsync on it.
        /// </summary>
        private readonly BackgroundWorker worker = new BackgroundWorker();
        private IMessageManager messageManager;
        /// <summary>
        /// Assigned to a newly created Ordner only; it is ignored when an existing Ordner is
        /// edited.
        /// </summary>
        private readonly IArpBereich selectedBereich;

        /// <summary>
        /// Initializes a new instance of the AblagestrukturNewEditOrdnerWorkItem class.
        /// </summary>
        /// <param name="selectedOrdner">Id of Ordner</param>
        public AblagestrukturNewEditOrdnerWorkItem(
          [Dependency(Name = "DependencyResolutionLocatorKey.AblagestrukturSelectedOrdnerId", NotPresentBehavior = NotPresentBehavior.ReturnNull)] IArpOrdner selectedOrdner,
          [Dependency(Name = "DependencyResolutionLocatorKey.AblagestrukturSelectedBereichOrdner", NotPresentBehavior = NotPresentBehavior.ReturnNull)] IArpBereich selectedBereich)
        {
            // Both dependencies resolve to null when nothing is registered under their names,
            // which marks a new entry.
            this.selectedOrdner = selectedOrdner;
            if (selectedOrdner != null)
            {
                // The clone is taken before the view can edit the instance; the as-cast gives null
                // if Clone returns a non-IArpOrdner.
                this.previousValues = selectedOrdner.Clone() as IArpOrdner;
            }

            this.selectedBereich = selectedBereich;
        }

        /// <summary>
        /// Event to activate context.
        /// </summary>
        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        /// <summary>
        /// Event to deactivate context.
        /// </summary>
        [EventPublication("topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

        /// <summary>
        /// Event to remove context.
        /// </summary>
        [EventPublication("topic://IActionManager/RemoveActionContext")]
        public event EventHandler<ActionContextEventArgs> RemoveActionContext;

        /// <summary>
        /// Gets the reference to Arp Manager.
        /// </summary>
        /// <value>The Arp Manager.</value>
        private IArpManager ArpManager
        {
            get
            {
                if (arpManager == null)
                {
                    // Looked up only while the field is still null, so later accesses reuse the
                    // same manager.
                    arpManager = Services.Get<IArpManager>();
                }

                return arpManager;
            }
        }

        /// <summary>
        /// Gets the reference to Message Manager.
        /// </summary>
        /// <value>The Message Manager.</value>
        private IMessageManager MessageManager
        {
            get
            {
                if (messageManager == null)
                {
                    // Same lazy lookup as ArpManager, used for all messages shown by this work
                    // item.
                    messageManager = Services.Get<IMessageManager>();
                }

                return messageManager;
            }
        }

        #region IWorkItem-Methods

        /// <summary>
        /// Initialize the work item.
        /// </summary>
        protected override void OnInitialized()
        {
            using (DmsRecorder.RecordScope(Reasons.Other, KonfigToolWorkflowModule.AblagestrukturNewEditOrdnerWorkItem, nameof(OnInitialized), "PeldeRel.Configuration", this))
            {
                base.OnInitialized();

                // Must exist before activation, because every published event passes this
                // instance.
                actionContext = Items.AddNew<AblagestrukturNewEditOrdnerActionContext>();
            }
        }

        /// <summary>
        /// Activates the action context.
        /// </summary>
        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Other, KonfigToolWorkflowModule.AblagestrukturNewEditOrdnerWorkItem, nameof(OnActivated), "PeldeRel.Configuration", this))
            {
                base.OnActivated();

                // Copying the delegate to a local first means an unsubscribe between the null
                // check and the call cannot cause a null invocation.
                EventHandler<ActionContextEventArgs> eventHandler = ActivateActionContext;

                if (eventHandler != null)
                {
                    eventHandler(this, new ActionContextEventArgs(actionContext, true, true));
                }
            }
        }

        /// <summary>
        /// Gets notification that this instance is about to run.
        /// </summary>
        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.Other, KonfigToolWorkflowModule.AblagestrukturNewEditOrdnerWorkItem, nameof(OnRunStarted), "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();

                // A fresh workspace is created for each run under a new Guid key. If it is not an
                // IShellWorkspace, the as-cast yields null, so no closing handler is attached and
                // the view is never shown.
                IShellWorkspace workspace = Services.Get<IWorkspaceManager>().AddNewWorkspace(Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;

                if (workspace != null)
                {
                    ((Form)workspace.MainWindow.PlatformObject).Name = "AblagestrukturNewEditOrdnerView";
                    // Closing this window routes to ShellWorkspaceSmartPartClosing, which
                    // terminates the work item.
                    workspace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(ShellWorkspaceSmartPartClosing);
                }

                //Hauptstruktur anzeigen
                this.smartPart = Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.AblagestrukturNewEditOrdnerView", this);

                // Without a manager, no Ordner is stored in State, and SaveChanges then skips all
                // checks and only terminates.
                if (this.ArpManager != null)
                {
                    IList<IArpBereich> bereichcol = this.ArpManager.GetBereichCollection();
                    State["PeldeRel.Configuration.Ablagestruktur.OrdnerBereichCollection"] = bereichcol;

                    List<string> zugriffsliste = this.ArpManager.GetZugriffsliste();
                    State["PeldeRel.Configuration.Ablagestruktur.OrdnerZugriffsliste"] = zugriffsliste;

                    if (selectedOrdner == null)
                    {
                        // GetOrdner(null) supplies a blank Ordner; newEntry makes SaveChanges
                        // insert it instead of modifying it.
                        selectedOrdner = this.ArpManager.GetOrdner(null);
                        newEntry = true;

                        if (selectedBereich != null)
                        {
                            selectedOrdner.Bereich = selectedBereich;
                        }
                    }

                    // The view and SaveChanges share the Ordner through this State key, and
                    // SaveChanges validates whatever object is stored here.
                    State["PeldeRel.Configuration.Ablagestruktur.Ordner"] = selectedOrdner;
                }

                if (workspace != null && smartPart != null)
                {
                    // The view is shown only when both the workspace and the smart part were
                    // created.
                    workspace.Show(smartPart);
                }
            }
        }

        /// <summary>
        /// Smartpart closing event
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Torderel.Framework.PresentationModel.Workspaces.WorkspaceCancelEventArgs" /> instance containing the event data.</param>
        private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.Other, KonfigToolWorkflowModule.AblagestrukturNewEditOrdnerWorkItem, nameof(ShellWorkspaceSmartPartClosing), "PeldeRel.Configuration", this))
            {
                // Closings of other smart parts are ignored, and so is a closing after
                // termination, so Terminate is not called twice.
                if (e.SmartPart != smartPart.PlatformObject || Status == WorkItemStatus.Terminated)
                {
                    return;
                }

                this.Terminate();
            }
        }

        /// <summary>
        /// Sets an inactive context.
        /// </summary>
        protected override void OnDeactivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Other, KonfigToolWorkflowModule.AblagestrukturNewEditOrdnerWorkItem, nameof(OnDeactivated), "PeldeRel.Configuration", this))
            {
                base.OnDeactivated();

                EventHandler<ActionContextEventArgs> eventHandler = DeactivateActionContext;

                if (eventHandler != null)
                {
                    eventHandler(this, new ActionContextEventArgs(actionContext, true, true));
                }
            }
        }

        /// <summary>
        /// When terminating context remove it.
        /// </summary>
        /// <param name="args">The <see cref="System.ComponentModel.CancelEventArgs" /> instance containing the event data.</param>
        protected override void OnTerminating(CancelEventArgs args)
        {
            using (DmsRecorder.RecordScope(Reasons.Other, KonfigToolWorkflowModule.AblagestrukturNewEditOrdnerWorkItem, nameof(OnTerminating), "PeldeRel.Configuration", this))
            {
                base.OnTerminating(args);

                EventHandler<ActionContextEventArgs> eventHandler = RemoveActionContext;

                if (eventHandler != null)
                {
                    eventHandler(this, new ActionContextEventArgs(actionContext, true, true));
                }
            }
        }

        #endregion

        #region Actions

        /// <summary>
        /// Saves the changes.
        /// </summary>
        public void SaveChanges()
        {
            using (DmsRecorder.RecordScope(Reasons.Other, KonfigToolWorkflowModule.AblagestrukturNewEditOrdnerWorkItem, nameof(SaveChanges), "PeldeRel.Configuration", this))
            {
                // If no Ordner is in State, all validation is skipped and the dialog simply
                // terminates at the end.
                IArpOrdner ordner = State["PeldeRel.Configuration.Ablagestruktur.Ordner"] as IArpOrdner;

                if (ordner != null)
                {
                    // Saving requires a non-empty Name and a Bereich whose Id is not -1. Otherwise
                    // the else branch shows DMS90007 for a missing name or DMS90018 for the
                    // Bereich, and returns with the dialog still open.
                    if (!string.IsNullOrEmpty(ordner.Name) && ordner.Bereich.Id != -1)
                    {
                        if (this.newEntry)
                        {
                            // ExistOrdner returning true leads to DMS90006 with the name and an
                            // early return, so nothing is inserted.
                            if (!this.ArpManager.ExistOrdner(ordner))
                            {
                                //einfügen neuer Ordner
                                this.ArpManager.AddOrdner(ordner);
                            }
                            else
                            {
                                this.MessageManager.Show(this, "DMS90006", ordner.Name);
                                return;
                            }
                        }
                        else //Ordner ändern
                        {
                            if (!this.ArpManager.ExistOrdner(ordner))
                            {
                                // A document check happens only if Name, Bereich or Zugriffsliste
                                // differs from the snapshot; any other change is saved directly by
                                // ModifyOrdner.
                                if (ordner.Name != this.previousValues.Name || ordner.Bereich != this.previousValues.Bereich || ordner.Zugriffsliste != this.previousValues.Zugriffsliste)
                                {
                                    // Counts the documents that still match the old values, before
                                    // anything is saved.
                                    int affectedCount = this.ArpManager.CheckDocsBeforeDelete(null, this.previousValues, null);

                                    // Set when the user declines; this skips the follow-up count,
                                    // but the method still reaches Terminate, so the dialog closes
                                    // without saving.
                                    bool doCircularReference = false;

                                    if (affectedCount > 0)
                                    {
                                        // DMS90019 receives the count and "Ordner"; only an OK
                                        // answer saves the Ordner and starts the document update.
                                        MessageResult result = this.MessageManager.Show<MessageResult>(this, "DMS90019", affectedCount, "Ordner");

                                        if (result == MessageResult.OK)
                                        {
                                            this.ArpManager.ModifyOrdner(ordner);

                                            // Must be true before CancelAsync is called from
                                            // WaitingProgressCanceled, because BackgroundWorker
                                            // throws on CancelAsync otherwise.
                                            worker.WorkerSupportsCancellation = true;
                                            Exception workerError = null;

                                            using (IWaitingProgress waiting = Services.Get<IWaitingManager>().AddNewWaitingProgress(this))
                                            {
                                                // Runs off the UI thread with the old Name, the new
                                                // Bereich and the new Ordner, and hands the waiting
                                                // progress to ChangeArpValuesForDocument.
                                                worker.DoWork += (sender, e) => this.ArpManager.ChangeArpValuesForDocument(this.previousValues.Name, ordner.Bereich, ordner, null, waiting);

                                                ////// What should happen when the operation is complete.
                                                worker.RunWorkerCompleted += (sender, e) =>
                                                {
                                                    workerError = e.Error;
                                                    waiting.Close();
                                                };

                                                // Without a progress object, the worker is never
                                                // started and no documents are updated.
                                                if (waiting != null)
                                                {
                                                    // Subscribed before RunWorkerAsync, so a cancel
                                                    // request during the run reaches
                                                    // WaitingProgressCanceled.
                                                    waiting.Canceled += new EventHandler(this.WaitingProgressCanceled);

                                                    worker.RunWorkerAsync();

                                                    // The smart part is used as the owner control; the
                                                    // as-cast gives null if it is not a Control.
                                                    waiting.Show(this.smartPart as Control);
                                                }
                                            }
                                            if (workerError != null)
                                            {
                                                throw new InvalidOperationException(workerError.Message, workerError);
                                            }
                                        }
                                        else
                                        {
                                            // Declining means neither ModifyOrdner nor the
                                            // document update runs.
                                            doCircularReference = true;
                                        }
                                    }
                                    else
                                    {
                                        //Änderungen in den Stammdaten führen nicht zu Änderungen in den zugeordneten
                                        //Dokumenten
                                        this.ArpManager.ModifyOrdner(ordner);
                                    }

                                    if (this.previousValues != null && !doCircularReference)
                                    {
                                        //Nach dem Änderung muss auch das status-temp-Dokument im roten Kreis angezeigt werden.
                                        affectedCount = this.ArpManager.CheckDocsBeforeDelete(null, this.previousValues, null);

                                        // Documents that still match the old values after the save
                                        // are reported with DMS90029 and their count.
                                        if (affectedCount > 0)
                                        {
                                            this.MessageManager.Show(this, "DMS90029", affectedCount);
                                        }
                                    }
                                }
                                else
                                {
                                    //Änderungen in den Stammdaten führen nicht zu Änderungen in den zugeordneten
                                    //Dokumenten
                                    this.ArpManager.ModifyOrdner(ordner);
                                }
                            }
                            else
                            {
                                // The change would collide with an existing Ordner, so DMS90006 is
                                // shown and the dialog stays open.
                                this.MessageManager.Show(this, "DMS90006", ordner.Name);
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(ordner.Name))
                        {
                            this.MessageManager.Show(this, "DMS90007");
                            return;
                        }
                        else
                        {
                            this.MessageManager.Show(this, "DMS90018");
                            return;
                        }
                    }
                }

                // Reached after a save, after a declined change, or when State held no Ordner;
                // validation and duplicate failures return before this point.
                this.Terminate();
            }
        }

        /// <summary>
        /// The request to cancel an action has occurred.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void WaitingProgressCanceled(object sender, EventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.Other, KonfigToolWorkflowModule.AblagestrukturNewEditOrdnerWorkItem, nameof(WaitingProgressCanceled), "PeldeRel.Configuration", this))
            {
                // The sender is expected to be the waiting progress that raised Canceled; if it is
                // not, the question is still asked and cancellation proceeds.
                IWaitingProgress progress = sender as IWaitingProgress;

                MessageResult result = this.MessageManager.Show<MessageResult>(this, "DMS90026");
                // Answering No to DMS90026 resets IsCanceled and marks the question answered, so
                // the worker keeps running.
                if (result == MessageResult.No && progress != null)
                {
                    //Wenn die Meldung "Wollen Sie den Vorgang wirklich abbrechen?"
                    //mit Nein beantortet wurde und wenn der progress gab, wird
                    //IsCanceled wieder auf false gestellt.
                    progress.IsCanceled = false;
                    progress.IsQuestionAnswered = true;
                    return;
                }

                if (progress != null)
                {
                    // For any other answer, the question is marked answered before cancellation is
                    // requested.
                    progress.IsQuestionAnswered = true;
                }

                // CancelAsync only sets the worker's CancellationPending flag; it does not stop
                // DoWork by itself.
                this.worker.CancelAsync();
            }
        }

        /// <summary>
        /// Closes a the form.
        /// </summary>
        public void CloseForm()
        {
            using (DmsRecorder.RecordScope(Reasons.Other, KonfigToolWorkflowModule.AblagestrukturNewEditOrdnerWorkItem, nameof(CloseForm), "PeldeRel.Configuration", this))
            {
                // Terminates without saving; OnTerminating then publishes the RemoveActionContext
                // event.
                this.Terminate();
            }
        }

        #endregion
    }
}
