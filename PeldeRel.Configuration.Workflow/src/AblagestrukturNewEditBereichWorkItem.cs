/*
 * A work item runs the dialog for one filing-structure area. OnRunStarted opens an SDI workspace,
 * creates the view and places the access list and the area object into State, where the view and
 * SaveChanges share them. A null injected area means a new entry, so a fresh one is fetched from
 * the ARP manager. Otherwise a clone taken in the constructor keeps the old values for comparison
 * and for the document update. Activation, deactivation and termination each publish an event
 * carrying the one action context created in OnInitialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface.Business.ARP;
using PeldeRel.Configuration.Interface.Waiting;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;
using PeldeRel.Configuration.Interface;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace PeldeRel.Configuration.Workflow
{
    /// <summary>
    /// Diese Klasse wird beim Erstellen der Ansicht AblagestrukturNewEditBereichView von EAP benötigt
    /// </summary>
    public sealed class AblagestrukturNewEditBereichWorkItem : UIWorkItem
    {
        #region Felder

        /// <summary>
        /// Set once in OnInitialized. The activation, deactivation and removal events all pass this
        /// same instance, so they always refer to one context.
        /// </summary>
        private AblagestrukturNewEditBereichActionContext actionContext;
        ///<summary>Objekt für die Geschäftslogik für die Ablagestruktur (ARP)</summary>
        private IArpManager arpManager;
        /// <summary>
        /// Ausgewähltes IArpBereich-Objekt
        /// </summary>
        private IArpBereich selectedBereich;
        /// <summary>
        /// Ist es z.B. ein Bereich, so gibt das Flag
        /// Auskunft darüber, ob es sich um einen neuen 
        /// Navigationsknoten handelt.
        /// </summary>
        private bool newEntry;
        /// <summary>
        /// The view created in OnRunStarted. The closing handler compares against its
        /// PlatformObject, and it becomes the owner passed to the progress window.
        /// </summary>
        private ISmartPart smartPart;
        /// <summary>
        /// Speichert die alten Werte des IArpBereich-Objekts, um diese später bei der Aktuallisierung der Dokumente zu verwenden
        /// </summary>
        private readonly IArpBereich previousValues;
        /// <summary>
        /// Stays null until the MessageManager property first resolves it, so code should go
        /// through the property, not this field.
        /// </summary>
        private IMessageManager messageManager;

        /// <summary>
        /// One worker for the lifetime of the work item. SaveChanges attaches its DoWork and
        /// RunWorkerCompleted handlers when a document update starts, and WaitingProgressCanceled
        /// calls CancelAsync on it.
        /// </summary>
        private readonly BackgroundWorker worker = new BackgroundWorker();

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="selectedBereich">Das ausgewählte IArpBereich-Objekt</param>
        public AblagestrukturNewEditBereichWorkItem([Dependency(Name = "DependencyResolutionLocatorKey.AblagestrukturSelectedBereichId", NotPresentBehavior = NotPresentBehavior.ReturnDefaultValue)]IArpBereich selectedBereich)
        {
            // Null when nothing is registered under the dependency key, because of
            // NotPresentBehavior.ReturnDefaultValue; OnRunStarted treats that as a new entry.
            this.selectedBereich = selectedBereich;
            if (selectedBereich != null)
            {
                // The clone keeps the values as they were at construction, while selectedBereich
                // itself is the object put into State and read back by SaveChanges. For a new
                // entry previousValues stays null.
                previousValues = selectedBereich.Clone() as IArpBereich;
            }
        }

        #endregion

        #region Ereignisse

        /// <summary>
        /// Wird gefeuert, wenn der Action-Context aktiviert worden ist.
        /// </summary>
        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        /// <summary>
        /// Wird gefeuert, wenn der Action-Context deaktiviert worden ist.
        /// </summary>
        [EventPublication("topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

        /// <summary>
        /// Wird gefeuert, wenn Action-Context entfernt werden muss.
        /// </summary>
        [EventPublication("topic://IActionManager/RemoveActionContext")]
        public event EventHandler<ActionContextEventArgs> RemoveActionContext;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Objekt für die Geschäftslogik für die Ablagestruktur (ARP)
        /// </summary>
        private IArpManager ArpManager
        {
            get
            {
                // Resolved from Services on first access and cached, so later calls return the
                // same instance.
                if (arpManager == null)
                {
                    arpManager = Services.Get<IArpManager>();
                }
                return arpManager;
            }
        }

        private IMessageManager MessageManager
        {
            get
            {
                // Same lazy resolution and caching as ArpManager.
                if (messageManager == null)
                {
                    messageManager = Services.Get<IMessageManager>();
                }
                return messageManager;
            }
        }

        #endregion

        #region Methoden

        protected override void OnInitialized()
        {
            using (DmsRecorder.RecordScope(Reasons.MethodCall, OpCodes.KonfigToolWorkflowModule.AblagestrukturNewEditBereichWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
            {
                base.OnInitialized();
                // AddNew builds the context inside this work item's item collection; the field
                // keeps it for the three action-context events.
                actionContext = Items.AddNew<AblagestrukturNewEditBereichActionContext>();
            }
        }

        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope(Reasons.MethodCall, OpCodes.KonfigToolWorkflowModule.AblagestrukturNewEditBereichWorkItem, "OnActivated", "PeldeRel.Configuration", this))
            {
                base.OnActivated();
                // The same context and flags are published again on deactivation and removal, so
                // subscribers can match the three events.
                ActivateActionContext?.Invoke(this, new ActionContextEventArgs(actionContext, true, true));
            }
        }

        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.MethodCall, OpCodes.KonfigToolWorkflowModule.AblagestrukturNewEditBereichWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();
                //
                // create the sdi workspace that will show the view
                //
                IShellWorkspace workspace = Services.Get<IWorkspaceManager>().AddNewWorkspace(Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;
                // The cast can yield null; then no form name is set, no closing handler is
                // attached and the view is not shown at the end.
                if (workspace != null)
                {
                    ((Form)workspace.MainWindow.PlatformObject).Name = "AblagestrukturNewEditBereichView";
                    // Closing the window leads to Terminate through this handler, so the work item
                    // does not outlive its view.
                    workspace.SmartPartClosing += ShellWorkspaceSmartPartClosing;
                }
                //
                // create the new view. This will put the view in the item collection because
                // we used the AddNewSmartPart() method to create the smartpart. The SmartPart
                // will get the item collection of the UIWorkItem
                //

                smartPart = Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.AblagestrukturNewEditBereichView", this);
                // Without an ARP manager neither the access list nor an area reaches State, so
                // SaveChanges finds no IArpBereich there and only terminates.
                if (ArpManager != null)
                {
                    List<string> zugriffsListe = ArpManager.GetZugriffsliste();
                    State["PeldeRel.Configuration.Ablagestruktur.BereichZugriffsliste"] = zugriffsListe;

                    if (selectedBereich == null)
                    {
                        // GetBereich(null) supplies the fresh object, and newEntry routes
                        // SaveChanges to ExistBereich plus AddBereich instead of the modify path.
                        selectedBereich = ArpManager.GetBereich(null);
                        newEntry = true;
                    }

                    // SaveChanges reads the area back under this exact key, so both places must
                    // use the same string.
                    State["PeldeRel.Configuration.Ablagestruktur.Bereich"] = selectedBereich;
                }

                //
                // show the view 
                //
                if (workspace != null && smartPart != null)
                    workspace.Show(smartPart);
            }
        }

        private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.MethodCall, OpCodes.KonfigToolWorkflowModule.AblagestrukturNewEditBereichWorkItem, "ShellWorkspaceSmartPartClosing", "PeldeRel.Configuration", this))
            {
                // The workspace raises this for any smart part it closes; only this work item's
                // own view ends the work item.
                if (e.SmartPart != smartPart.PlatformObject)
                    return;
                // Skips a second Terminate while termination is already under way.
                if (Status == WorkItemStatus.Terminating)
                    return;

                Terminate();
            }
        }

        protected override void OnDeactivated()
        {
            using (DmsRecorder.RecordScope(Reasons.MethodCall, OpCodes.KonfigToolWorkflowModule.AblagestrukturNewEditBereichWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
            {
                base.OnDeactivated();
                DeactivateActionContext?.Invoke(this, new ActionContextEventArgs(actionContext, true, true));
            }
        }

        protected override void OnTerminating(CancelEventArgs args)
        {
            using (DmsRecorder.RecordScope(Reasons.MethodCall, OpCodes.KonfigToolWorkflowModule.AblagestrukturNewEditBereichWorkItem, "OnTerminating", "PeldeRel.Configuration", this))
            {
                base.OnTerminating(args);
                // base.OnTerminating runs first with the same args, then the context is removed
                // with the same flags used on activation.
                RemoveActionContext?.Invoke(this, new ActionContextEventArgs(actionContext, true, true));
            }
        }

        /// <summary>
        /// Neuen IArpBereich unter den Profilknoten einfügen und Oberfläche schließen.
        /// </summary>
        public void SaveChanges()
        {
            // Every path that ends in return keeps the view open for correction; only reaching the
            // final Terminate closes it. A State value that is not an IArpBereich reaches
            // Terminate without anything being saved.
            using (DmsRecorder.RecordScope(Reasons.MethodCall, OpCodes.KonfigToolWorkflowModule.AblagestrukturNewEditBereichWorkItem, "SaveChanges", "PeldeRel.Configuration", this))
            {
                //
                // Prüfen, ob Objekt zur Verfügung steht und nicht null zurückgibt.
                //
                if (State["PeldeRel.Configuration.Ablagestruktur.Bereich"] is IArpBereich bereich)
                {
                    //
                    // Wurden die Pflichtfelder Name ausgefüllt?
                    //
                    if (!string.IsNullOrEmpty(bereich.NameDms))
                    {
                        //
                        // Ist dies ein neuer Bereich?
                        //
                        if (newEntry)
                        {
                            //
                            // Existiert bereits ein Bereich im Profilknoten?
                            //
                            if (!ArpManager.ExistBereich(bereich))
                            {
                                //
                                // Wenn nicht, einfügen
                                //
                                ArpManager.AddBereich(bereich);
                            }
                            else
                            {
                                //
                                // Abbrechen. Existiert bereits.
                                //
                                MessageManager.Show(this, "DMS90004", bereich.NameDms);
                                // Returning keeps the dialog open so the name can be changed;
                                // DMS90004 shows the duplicate name.
                                return;
                            }
                        }
                        else
                        {
                            //
                            // Speichern, wobei überprüft wird, ob schon ein Bereich mit dem neuen Namen existiert
                            //
                            if (!ArpManager.ExistBereich(bereich))
                            {
                                //
                                // Hat eine Änderung an den Werten stattgefunden?
                                //
                                if (bereich.NameDms != previousValues.NameDms || bereich.Zugriffsliste != previousValues.Zugriffsliste)
                                {
                                    //
                                    // Überprüfen, ob der Datensatz schon an Dokumenten benutzt worden ist.
                                    //
                                    int result = ArpManager.CheckDocsBeforeDelete(previousValues, null, null);
                                    // aktion becomes true only when the user declines the document
                                    // update. Then neither ModifyBereich nor the follow-up count
                                    // below runs, and the method still reaches Terminate.
                                    bool aktion = false;
                                    // result is the count CheckDocsBeforeDelete returns for the
                                    // old values. For example, if 12 documents use the old area,
                                    // result is 12 and DMS90019 shows 12.
                                    if (result > 0)
                                    {
                                        // Any answer other than OK leaves both the stored area and
                                        // the documents unchanged.
                                        MessageResult dialogResult = MessageManager.Show<MessageResult>(this, "DMS90019", result, "Bereich");
                                        //
                                        // entsprechende IArpBereich-Objekte der Dokumente ändern
                                        //
                                        if (dialogResult == MessageResult.OK)
                                        {
                                            //
                                            // erst den veränderten Datensatz in die Datenbank sichern
                                            //
                                            ArpManager.ModifyBereich(bereich);
                                            //
                                            // BackgroundWorker erzeugen zur Aktualisierung der entsprechenden Dokumente
                                            //
                                            
                                            worker.WorkerSupportsCancellation = true;
                                            Exception workerError = null;
                                            // The lambdas below capture this progress object;
                                            // RunWorkerCompleted closes it.
                                            using (IWaitingProgress waitingProgress = Services.Get<IWaitingManager>().AddNewWaitingProgress(this))
                                            {
                                                //
                                                // BackgroundWorker als ShowWaiting-Fenster dem Anwender zeigen.
                                                //
                                              
                                                worker.DoWork += delegate
                                                {
                                                    // Runs on a worker thread through BackgroundWorker.
                                                    // The old name must come from the snapshot because
                                                    // bereich already carries the new one.
                                                    ArpManager.ChangeArpValuesForDocument(previousValues.NameDms, bereich, null, null, waitingProgress);
                                                };
                                                // BackgroundWorker raises RunWorkerCompleted on the
                                                // captured synchronization context, which in Windows
                                                // Forms is the UI thread, so the window is closed
                                                // from that thread.
                                                worker.RunWorkerCompleted += (sender, e) =>
                                                { workerError = e.Error; waitingProgress.Close(); };
                                                // The handlers above are attached in any case, but
                                                // the worker is started only when a progress object
                                                // was returned.
                                                if (waitingProgress != null)
                                                {
                                                    waitingProgress.Canceled += WaitingProgressCanceled;

                                                    worker.RunWorkerAsync();
                                                    // The update is already running when the window is
                                                    // shown. smartPart as Control is null if the view is
                                                    // not a Control.
                                                    waitingProgress.Show(smartPart as Control);
                                                }

                                            }
                                            if (workerError != null)
                                            {
                                                throw new InvalidOperationException(workerError.Message, workerError);
                                            }
                                        }
                                        else
                                        {
                                            // Marks the decline so that the recount below is
                                            // skipped.
                                            aktion = true;
                                        }
                                    }
                                    else
                                    {
                                        //
                                        // Ohne vorher definierte Bereiche, einfach updaten.
                                        //
                                        ArpManager.ModifyBereich(bereich);
                                    }

                                    //
                                    // Wenn die Aktualisierung der Dokumente nicht abgelehnt worden ist.
                                    //
                                    if (previousValues != null && !aktion)
                                    {
                                        //
                                        // Prüfen, ob noch Dokumente diese IArpBereich-Instanz verwenden.
                                        //
                                        result = ArpManager.CheckDocsBeforeDelete(previousValues, null, null);
                                        // The count is taken again after the update. For example,
                                        // if the user cancelled and 5 documents still use the old
                                        // values, DMS90029 reports 5. In the branch with no
                                        // documents the recount runs as well.
                                        if (result > 0)
                                            MessageManager.Show(this, "DMS90029", result);
                                    }
                                }
                                else
                                {
                                    //
                                    // Datensätze in Datenbank sichern.
                                    //
                                    ArpManager.ModifyBereich(bereich);
                                }
                            }
                            else
                            {
                                //
                                // Abbrechen. Existiert bereits.
                                //
                                MessageManager.Show(this, "DMS90004", bereich.NameDms);
                                // Same duplicate-name exit as for a new entry; nothing has been
                                // saved at this point.
                                return;
                            }
                        }

                    }
                    //
                    // Der Name wurde nicht ausgefüllt. Dies ist jedoch ein Mussfelder. Zeige entsprechende Meldung.
                    //
                    else
                    {
                        // An empty or null NameDms is rejected before any ARP call, and the view
                        // stays open.
                        MessageManager.Show(this, "DMS90005");
                        return;
                    }
                }

                //
                // Wenn die oben eingegebenen Datensätze nicht gefehlert haben, dann diese Ansicht nun schließen.
                //
                Terminate();
            }
        }

        /// <summary>
        /// Abbruch vom Benutzer beachten
        /// </summary>
        /// <param name="sender"><see cref="IWaitingProgress"/></param>
        /// <param name="e"><see cref="EventArgs"/></param>
        private void WaitingProgressCanceled(object sender, EventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.MethodCall, OpCodes.KonfigToolWorkflowModule.AblagestrukturNewEditBereichWorkItem, "WaitingProgressCanceled", "PeldeRel.Configuration", this))
            {
                IWaitingProgress waitingProgress = sender as IWaitingProgress;
                // Answering No resumes the update by resetting IsCanceled and marking the question
                // answered. If sender is not an IWaitingProgress, a No still falls through to
                // CancelAsync.
                if (MessageManager.Show<MessageResult>(this, "DMS90026") == MessageResult.No && waitingProgress != null)
                {
                    waitingProgress.IsCanceled = false;
                    waitingProgress.IsQuestionAnswered = true;
                    return;
                }

                if (waitingProgress != null)
                {
                    // The question counts as answered on the cancel path too.
                    waitingProgress.IsQuestionAnswered = true;
                }

                // CancelAsync only sets the worker's CancellationPending flag; it does not stop
                // DoWork by itself.
                worker.CancelAsync();
            }
        }

        /// <summary>
        /// Schließen der Anzeige
        /// </summary>
        public void CloseForm()
        {
            using (DmsRecorder.RecordScope(Reasons.MethodCall, OpCodes.KonfigToolWorkflowModule.AblagestrukturNewEditBereichWorkItem, "CloseForm", "PeldeRel.Configuration", this))
            {
                // Closes without saving, unlike SaveChanges, which terminates only after a
                // successful save or when State holds no area.
                Terminate();
            }
        }

        #endregion
    }
}
