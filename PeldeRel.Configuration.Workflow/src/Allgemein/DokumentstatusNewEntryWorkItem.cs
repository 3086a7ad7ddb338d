/*
 * Creates one new document status through its own dialog. The action context is made at
 * initialization and published on activation, and it routes the save and close actions here. Each
 * run opens a separate SDI workspace, creates the view and stores an empty Status in State. The
 * save step reads that Status back, rejects duplicates, sets the flags and StatusStandard from a
 * list of ten reserved names, and adds it. Terminating on save, on Close or on window closing ends
 * the dialog.
 */
using System;
using System.Windows.Forms;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using PeldeRel.Configuration.Data.Business;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.OpCodes;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Workflow.Allgemein
{
    /// <summary>
    /// ActionContext for state
    /// </summary>
    [ActionContext("WorkItem")]
    public sealed class DokumentstatusNewEntryActionContext
    {
        #region Fields
        /// <summary>
        /// Injected owning work item. Both actions below only delegate to it.
        /// </summary>
        private readonly DokumentstatusNewEntryWorkItem workItem;
        #endregion

        #region Konstruktor
        public DokumentstatusNewEntryActionContext([ServiceDependency] DokumentstatusNewEntryWorkItem workItem)
        {
            this.workItem = workItem;
        }
        #endregion

        #region Actions
        /// <summary>
        /// If the save finds a duplicate, the dialog stays open, because termination happens only
        /// after the entry has been added.
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.DokumentstatusNewEntrySaveAction")]
        public void SaveNewDokumentstatusEntry()
        {
            workItem.SaveNewEntry();
        }

        /// <summary>
        /// Closes without saving. The Status in State is dropped with the work item.
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.DokumentstatusNewEntryCloseAction")]
        public void CloseDokumentstatus()
        {
            workItem.Close();
        }
        #endregion
    }

    /// <summary>
    /// WorkingItem NewState
    /// </summary>
    [WorkItem("PeldeRel.Configuration.Workflow.DokumentstatusNewEntryWorkItem")]
    public sealed class DokumentstatusNewEntryWorkItem : UIWorkItem
    {
        #region Fields

        /// <summary>
        /// The dialog's view. The closing handler matches the closing smart part against it.
        /// </summary>
        private ISmartPart smartPart;
        /// <summary>
        /// Stays null if the new workspace is not an IShellWorkspace. The closing handler is then
        /// not wired and the view is never shown.
        /// </summary>
        private IShellWorkspace shellWorkspace;
        /// <summary>
        /// Made in OnInitialized and sent with the activate and deactivate events.
        /// </summary>
        DokumentstatusNewEntryActionContext actionContext;

        /// <summary>
        /// Sent when a <see cref="IActionManager.ActivateActionContext"/> command has been invoked.
        /// </summary>
        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        /// <summary>
        /// Sent when a <see cref="IActionManager.DeactivateActionContext"/> command has been invoked.
        /// </summary>
        [EventPublication("topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;
        #endregion

        #region Overrided methods

        /// <summary>
        /// Sent when the work item associated with a presenter is initialized.
        /// </summary>
        protected override void OnInitialized()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItemExecution, KonfigToolWorkflowModule.DokumentstatusNewEntryWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
            {
                base.OnInitialized();
                // Created before activation, so the published context is already available when
                // OnActivated raises its event.
                actionContext = Items.AddNew<DokumentstatusNewEntryActionContext>();
            }
        }

        /// <summary>
        /// Called when [run started].
        /// </summary>
        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItemExecution, KonfigToolWorkflowModule.DokumentstatusNewEntryWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();

                // Each dialog instance gets its own workspace from the workspace manager.
                var workspaceManager = Services.Get<IWorkspaceManager>();

                // SDI-Workspace wird geoeffnet
                shellWorkspace = workspaceManager.AddNewWorkspace(Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;

                // Naming the form and wiring the closing handler both need the successful cast.
                if (shellWorkspace != null)
                {
                    ((Form)shellWorkspace.MainWindow.PlatformObject).Name = "DokumentstatusNewEntryView";

                    // Register handlers for displayed communication smart part
                    shellWorkspace.SmartPartClosing += ShellWorkspaceSmartPartClosing;
                }
                // Microparts anlegen
                smartPart = Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.DokumentstatusNewEntryView", this);

                // Datenobjekt erstellen
                IStatus dataObject = new Data.Business.Status();
                // The key must match the one SaveNewEntry reads. Each run starts from a new, empty
                // Status.
                State["PeldeRel.Configuration.DokumentstatusNewEntryData"] = dataObject;

                // Ansicht anzeigen
                if ((shellWorkspace != null) && (smartPart != null))
                    shellWorkspace.Show(smartPart);
            }
        }

        /// <summary>
        /// Called when [activated].
        /// </summary>
        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItemExecution, KonfigToolWorkflowModule.DokumentstatusNewEntryWorkItem, "OnActivated", "PeldeRel.Configuration", this))
            {
                base.OnActivated();
                // Makes this instance's save and close actions reachable while the dialog is
                // active.
                ActivateActionContext?.Invoke(this, new ActionContextEventArgs(actionContext, true, true));
            }
        }

        /// <summary>
        /// Called when [deactivated].
        /// </summary>
        protected override void OnDeactivated()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItemExecution, KonfigToolWorkflowModule.DokumentstatusNewEntryWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
            {
                base.OnDeactivated();
                // Withdraws the action context again when the dialog loses activation.
                DeactivateActionContext?.Invoke(this, new ActionContextEventArgs(actionContext, true, true));
            }
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Called when [shell workspace smart part closing].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="WorkspaceCancelEventArgs"/> instance containing the event data.</param>
        private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItemExecution, KonfigToolWorkflowModule.DokumentstatusNewEntryWorkItem, "ShellWorkspaceSmartPartClosing", "PeldeRel.Configuration", this))
            {
                // Returns for any other closing smart part. It also returns once the work item is
                // terminated, which avoids a second Terminate.
                if ((e.SmartPart != smartPart.PlatformObject) || (Status == WorkItemStatus.Terminated)) return;

                // The user closed the dialog window, so the work item ends and nothing is saved.
                Terminate();
            }
        }

        #endregion

        #region ActionContext public actions
        /// <summary>
        /// Value hinzufügen
        /// </summary>
        public void SaveNewEntry()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItemExecution, KonfigToolWorkflowModule.DokumentstatusNewEntryWorkItem, "SaveNewEntry", "PeldeRel.Configuration", this))
            {
                // Neuen Eintrag anlegen
                var newObject = State["PeldeRel.Configuration.DokumentstatusNewEntryData"] as IStatus;

                // If no Status object is found under the key, nothing is added and the method
                // still terminates.
                if (newObject != null)
                {
                    // Überprüfung ob Eintrag schon existiert
                    if (!Services.Get<IDmsDataManger>().ExistDokumentstatus(newObject))
                    {
                        // Every new document status gets both flags set to true.
                        newObject.StatusKontext = true;
                        newObject.StatusKoli = true;

                        // Ten reserved names, compared exactly and case-sensitively. For example,
                        // "in Bearbeitung" becomes standard "1", while "In Bearbeitung" gets "0".
                        // This list is longer than the three names the receipt dialog reserves.
                        if ((newObject.StatusBez == "vorindiziert") || (newObject.StatusBez == "offen") || (newObject.StatusBez == "in Bearbeitung") || (newObject.StatusBez == "zu prüfen") || ((newObject.StatusBez == "zur Unterschrift")) || (newObject.StatusBez == "zu Postausgang") || (newObject.StatusBez == "Abholung") || (newObject.StatusBez == "erledigt") || (newObject.StatusBez == "löschen") || (newObject.StatusBez == "zu buchen"))
                        {
                            // A reserved name is still stored. It is marked as standard, the
                            // dialog form is hidden, and message DMS90040 reports the name.
                            newObject.StatusStandard = "1";
                            ((Form)shellWorkspace.MainWindow.PlatformObject).Visible = false;
                            Services.Get<IMessageManager>().Show(this, "DMS90040", newObject.StatusBez);
                        } else
                            newObject.StatusStandard = "0";

                        // Hinzufügen des neuen Eintrags
                        Services.Get<IDmsDataManger>().AddNewDokumentstatus(newObject);
                    }
                    else
                    {
                        // The duplicate is not stored. Returning here skips Terminate, so the user
                        // can change the name and save again.
                        Services.Get<IMessageManager>().Show(this, "DMS90034");
                        return;
                    }
                }
                // Reached after a successful add or when State held no data object.
                Terminate();
            }
        }
        #endregion

        /// <summary>
        /// Target of the close action. It ends the dialog without saving.
        /// </summary>
        public void Close()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItemExecution, KonfigToolWorkflowModule.DokumentstatusNewEntryWorkItem, "Close", "PeldeRel.Configuration", this))
            {
                // The work item ends here.
                Terminate();
            }
        }
    }
}
