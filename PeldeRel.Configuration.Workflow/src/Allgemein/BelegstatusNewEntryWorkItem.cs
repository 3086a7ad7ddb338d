/*
 * Runs a dialog that creates one new receipt status. OnInitialized creates the action context.
 * Activation then publishes that context so the dialog's save and close actions reach this work
 * item. Each run opens its own SDI workspace, creates the view and stores an empty Status object
 * in State. SaveNewEntry later reads that object back from State, checks it for duplicates, sets
 * its flags and adds it. The work item ends on a successful save, on Close, or when the user
 * closes the dialog window.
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
    internal class BelegstatusNewEntryActionContext
    {
        #region Fields
        /// <summary>
        /// Injected owning work item. Every action below only forwards to it, so all state and
        /// logic stay in the work item.
        /// </summary>
        private readonly BelegstatusNewEntryWorkItem workItem;
        #endregion

        #region Konstruktor
        public BelegstatusNewEntryActionContext([ServiceDependency] BelegstatusNewEntryWorkItem workItem)
        {
            this.workItem = workItem;
        }
        #endregion

        #region Actions

        /// <summary>
        /// A save that finds a duplicate leaves the dialog open, because the work item only
        /// terminates after a successful add.
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.BelegstatusNewEntrySaveAction")]
        public void SaveNewBelegstatusEntry()
        {
            workItem.SaveNewEntry();
        }

        /// <summary>
        /// Ends the dialog without checking or storing the State data object.
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.BelegstatusNewEntryCloseAction")]
        public void CloseBelegstatus()
        {
            workItem.Close();
        }
        #endregion
    }

    /// <summary>
    /// WorkingItem NewState
    /// </summary>
    [WorkItem("PeldeRel.Configuration.Workflow.BelegstatusNewEntryWorkItem")]
    public sealed class BelegstatusNewEntryWorkItem : UIWorkItem
    {
        #region Fields

        /// <summary>
        /// The dialog's view. The closing handler compares the closing smart part against it to
        /// tell its own window apart from others.
        /// </summary>
        private ISmartPart smartPart;
        /// <summary>
        /// Null when the created workspace is not an IShellWorkspace. In that case no closing
        /// handler is registered and the view is not shown.
        /// </summary>
        private IShellWorkspace shellWorkspace;
        /// <summary>
        /// Created in OnInitialized and passed in the activate and deactivate events.
        /// </summary>
        BelegstatusNewEntryActionContext actionContext;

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
            using (DmsRecorder.RecordScope(Reasons.WorkItemExecution, KonfigToolWorkflowModule.BelegstatusNewEntryWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
            {
                base.OnInitialized();
                // Created during initialization, before any activation, so the
                // ActivateActionContext event never carries a null context.
                actionContext = Items.AddNew<BelegstatusNewEntryActionContext>();
            }
        }

        /// <summary>
        /// Called when [run started].
        /// </summary>
        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItemExecution, KonfigToolWorkflowModule.BelegstatusNewEntryWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();

                // The workspace manager adds a separate workspace for this dialog instance.
                var workspaceManager = Services.Get<IWorkspaceManager>();

                // SDI-Workspace wird geoeffnet
                shellWorkspace = workspaceManager.AddNewWorkspace(Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;

                // The form name and the closing handler are set only when the cast above
                // succeeded.
                if (shellWorkspace != null)
                {
                    ((Form)shellWorkspace.MainWindow.PlatformObject).Name = "BelegstatusNewEntryView";

                    // Register handlers for displayed communication smart part
                    shellWorkspace.SmartPartClosing += ShellWorkspaceSmartPartClosing;
                }
                // Microparts anlegen
                smartPart = Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.BelegstatusNewEntryView", this);

                // Datenobjekt erstellen
                IStatus dataObject = new Data.Business.Status();
                // A fresh, empty Status is stored for every run. SaveNewEntry reads this same key,
                // so the two strings must stay identical.
                State["PeldeRel.Configuration.BelegstatusNewEntryData"] = dataObject;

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
            using (DmsRecorder.RecordScope(Reasons.WorkItemExecution, KonfigToolWorkflowModule.BelegstatusNewEntryWorkItem, "OnActivated", "PeldeRel.Configuration", this))
            {
                base.OnActivated();
                // Publishing the context on activation routes the save and close actions to this
                // instance. The matching deactivate event withdraws it again.
                ActivateActionContext?.Invoke(this, new ActionContextEventArgs(actionContext, true, true));
            }
        }

        /// <summary>
        /// Called when [deactivated].
        /// </summary>
        protected override void OnDeactivated()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItemExecution, KonfigToolWorkflowModule.BelegstatusNewEntryWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
            {
                base.OnDeactivated();
                // Mirrors the activation above, so actions stop targeting this dialog once it is
                // no longer active.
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
            using (DmsRecorder.RecordScope(Reasons.WorkItemExecution, KonfigToolWorkflowModule.BelegstatusNewEntryWorkItem, "ShellWorkspaceSmartPartClosing", "PeldeRel.Configuration", this))
            {
                // Ignores closing events for other smart parts. It also returns when the work item
                // has already terminated, so Terminate is never called twice.
                if ((e.SmartPart != smartPart.PlatformObject) || (Status == WorkItemStatus.Terminated)) return;

                // When the user closes the dialog window, the work item ends without saving.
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
            using (DmsRecorder.RecordScope(Reasons.WorkItemExecution, KonfigToolWorkflowModule.BelegstatusNewEntryWorkItem, "SaveNewEntry", "PeldeRel.Configuration", this))
            {
                // Neuen Eintrag anlegen
                var newObject = State["PeldeRel.Configuration.BelegstatusNewEntryData"] as IStatus;

                // If no Status object is found under the key, nothing is stored and the method
                // still falls through to Terminate.
                if (newObject != null)
                {
                    // Überprüfung ob Eintrag schon existiert
                    if (!Services.Get<IDmsDataManger>().ExistBelegstatus(newObject))
                    {
                        // Both flags are set to true on every new entry, whatever name it has.
                        newObject.StatusKontext = true;
                        newObject.StatusKoli = true;

                        // Exact, case-sensitive comparison against three reserved names. For
                        // example, "erledigt" gets StatusStandard "1", while "Erledigt" does not
                        // match and gets "0". These are the same three names that
                        // DokumentstatusActionContext refuses to delete from the receipt list.
                        if ((newObject.StatusBez == "erledigt") || (newObject.StatusBez == "löschen") || (newObject.StatusBez == "zu buchen"))
                        {
                            // A reserved name is still added. The dialog form is hidden and
                            // message DMS90041 is shown with the name as its argument.
                            newObject.StatusStandard = "1";
                            ((Form)shellWorkspace.MainWindow.PlatformObject).Visible = false;
                            Services.Get<IMessageManager>().Show(this, "DMS90041", newObject.StatusBez);
                        } else
                            newObject.StatusStandard = "0";

                        // Hinzufügen des neuen Eintrags
                        Services.Get<IDmsDataManger>().AddNewBelegstatus(newObject);
                    }
                    else
                    {
                        // A duplicate leaves the entry unsaved. The return skips Terminate, so the
                        // dialog stays open for the name to be changed.
                        Services.Get<IMessageManager>().Show(this, "DMS90036");
                        return;
                    }
                }
                // Reached after a successful add or when State held no data object.
                Terminate();
            }
        }
        #endregion

        /// <summary>
        /// Target of the close action. It discards the dialog without saving.
        /// </summary>
        public void Close()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItemExecution, KonfigToolWorkflowModule.BelegstatusNewEntryWorkItem, "Close", "PeldeRel.Configuration", this))
            {
                // Terminating ends the work item.
                Terminate();
            }
        }
    }
}
