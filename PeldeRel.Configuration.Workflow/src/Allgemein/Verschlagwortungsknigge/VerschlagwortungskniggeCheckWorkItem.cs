/*
 * Runs the keyword-guideline check workflow. When run, it opens a single-document workspace,
 * creates the check view, stores the data manager's check result in State and shows the view.
 * Edit, Delete and Copy read the grid rows that the view left in State under the selected-row key.
 * They hand those rows to a child work item or to the data manager, and always recompute the check
 * result afterwards. The action context created at initialization is published on every activation
 * and withdrawn on deactivation, and closing the view terminates the work item.
 */
using System;
using System.Collections.Generic;

using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Collections;
using Torderel.Framework.EventModel;
using Torderel.Framework.Messages;
using Torderel.Framework.MicroKernel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.WorkItemModel;

using IWindow = Torderel.Framework.PresentationModel.IWindow;

namespace PeldeRel.Configuration.Workflow.Allgemein.Verschlagwortungsknigge
{
    [WorkItemAttribute("PeldeRel.Configuration.Workflow.VerschlagwortungskniggeCheckWorkItem")]
    public sealed class VerschlagwortungskniggeCheckWorkItem : UIWorkItem
    {
        /// <summary>
        /// View created in OnRunStarted; the closing handler compares its platform object with the
        /// closing smart part to recognise this work item's own view.
        /// </summary>
        private ISmartPart smartPart;
        /// <summary>
        /// Created in OnInitialized, before any activation, so the events raised in OnActivated and
        /// OnDeactivated always carry the same instance.
        /// </summary>
        private VerschlagwortungskniggeCheckActionContext actionContext;

        #region Events

        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        [EventPublication("topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

        #endregion Events

        #region Overrides

        protected override void OnInitialized()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeCheckWorkItem, nameof(OnInitialized), "PeldeRel.Configuration", this))
            {
                base.OnInitialized();
                this.actionContext = Items.AddNew<VerschlagwortungskniggeCheckActionContext>();
            }
        }

        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeCheckWorkItem, nameof(OnActivated), "PeldeRel.Configuration", this))
            {
                base.OnActivated();

                // The delegate is copied to a local before the null check, so a subscriber removed
                // in between cannot cause a call on null; with no subscriber nothing is published.
                EventHandler<ActionContextEventArgs> handler = this.ActivateActionContext;
                if (handler != null)
                {
                    handler(this, new ActionContextEventArgs(this.actionContext, true, true));
                }
            }
        }

        protected override void OnDeactivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeCheckWorkItem, nameof(OnDeactivated), "PeldeRel.Configuration", this))
            {
                base.OnDeactivated();

                EventHandler<ActionContextEventArgs> handler = this.DeactivateActionContext;
                if (handler != null)
                {
                    handler(this, new ActionContextEventArgs(this.actionContext, true, true));
                }
            }
        }

        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeCheckWorkItem, nameof(OnRunStarted), "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();

                // A new GUID names each workspace, so every run gets its own SDI workspace; the
                // as-cast yields null if the workspace is not a shell workspace, and then no form
                // name, close handler or Show is applied.
                IShellWorkspace shellWorkspace = this.Services.Get<IWorkspaceManager>().AddNewWorkspace(Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;
                if (shellWorkspace != null)
                {
                    ((System.Windows.Forms.Form)shellWorkspace.MainWindow.PlatformObject).Name = "VerschlagwortungskniggeCheckView";
                    // Closing the window reaches this work item only through this subscription.
                    shellWorkspace.SmartPartClosing += this.shellWorkspace_SmartPartClosing;
                }

                // The view is created by its registered name under a fresh GUID and is owned by
                // this work item.
                this.smartPart = this.Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckView", this);

                IDmsDataManger mgr = this.Services.Get<IDmsDataManger>();
                // Without a data manager service no check result is stored, but the view is still
                // shown.
                if (mgr != null)
                {
                    // Stored before Show so the result is already in State when the view is
                    // displayed; RefreshList writes the same key after every edit, copy or delete.
                    this.State["PeldeRel.Configuration.Verschlagwortungsknigge.ResultRunCheckVerschlagwortungsknigge"] = mgr.RunCheckVerschlagwortungsknigge();
                }

                // Both objects are required; if either is missing the view is never shown, though
                // the work item keeps running.
                if (shellWorkspace != null && this.smartPart != null)
                {
                    shellWorkspace.Show(this.smartPart);
                }
            }
        }

        #endregion Overrides

        private void shellWorkspace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeCheckWorkItem, "ShellWorkspaceSmartPartClosing", "PeldeRel.Configuration", this))
            {
                // Terminates only for this work item's own view and only once: if termination is
                // already under way the close is ignored, so a close raised during Terminate does
                // not start it again.
                if (!ReferenceEquals(e.SmartPart, ((IWindow)this.smartPart).PlatformObject) || Status == WorkItemStatus.Terminating)
                {
                    return;
                }

                Terminate();
            }
        }

        private void RefreshList()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeCheckWorkItem, nameof(RefreshList), "PeldeRel.Configuration", this))
            {
                // Overwrites the check result under the same key OnRunStarted used, so State
                // reflects the changes made by the preceding action.
                this.State["PeldeRel.Configuration.Verschlagwortungsknigge.ResultRunCheckVerschlagwortungsknigge"] = this.Services.Get<IDmsDataManger>().RunCheckVerschlagwortungsknigge();
            }
        }

        public void VerschlagwortungskniggeCheckEdit()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeCheckWorkItem, nameof(VerschlagwortungskniggeCheckEdit), "PeldeRel.Configuration", this))
            {
                // Null when the view has stored no selection or something other than a list of
                // grid rows; then no dialog opens, but the list is still refreshed.
                IList<GridRow> selectedRows = this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungSelectedRow"] as IList<GridRow>;

                if (selectedRows != null)
                {
                    // The rows are registered under a named key so the edit work item can receive
                    // them by that name when AddNew builds it just below; the order register,
                    // create, run, unregister matters.
                    DependencyResolutionLocatorKey key = Items.RegisterDependency(typeof(IList<GridRow>), "DependencyResolutionLocatorKey.VerschlagwortungskniggeBeschreibungSelectedRows", selectedRows);

                    VerschlagwortungskniggeCheckEditWorkItem dlg = this.WorkItems.AddNew<VerschlagwortungskniggeCheckEditWorkItem>("PeldeRel.Configuration.Workflow.VerschlagwortungskniggeCheckEditWorkItem");
                    dlg.Run();

                    // Removing the key after Run returns keeps these rows from being handed to any
                    // work item created later.
                    Items.UnregisterDependency(key);
                }

                this.RefreshList();
            }
        }

        public void VerschlagwortungskniggeDelete()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeCheckWorkItem, nameof(VerschlagwortungskniggeDelete), "PeldeRel.Configuration", this))
            {
                IList<GridRow> selectedRows = this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungSelectedRow"] as IList<GridRow>;

                // Only rows bound to an IBetreff contribute an ID; other rows are skipped here but
                // still count towards the choice of message below.
                IList<string> deleteRows = new List<string>();
                if (selectedRows != null)
                {
                    foreach (GridRow item in selectedRows)
                    {
                        IBetreff betreff = item.BindedObject as IBetreff;
                        if (betreff != null)
                        {
                            deleteRows.Add(betreff.Sysrowid);
                        }
                    }

                    Torderel.Framework.Messages.MessageResult messageResult;
                    // The question depends on the number of selected rows, not on the IDs
                    // collected: one row shows DMS90012, and two or more show DMS90013; an empty
                    // list also takes the plural message.
                    if (selectedRows.Count == 1)
                    {
                        messageResult = this.Services.Get<IMessageManager>().Show<Torderel.Framework.Messages.MessageResult>(this, "DMS90012");
                    }
                    else
                    {
                        messageResult = this.Services.Get<IMessageManager>().Show<Torderel.Framework.Messages.MessageResult>(this, "DMS90013");
                    }

                    // Only an explicit Yes deletes; any other answer leaves the data unchanged,
                    // though the check list is refreshed anyway.
                    if (messageResult == Torderel.Framework.Messages.MessageResult.Yes)
                    {
                        IDmsDataManger mgr = this.Services.Get<IDmsDataManger>();
                        if (mgr != null)
                        {
                            // Each description is deleted separately by its Sysrowid, so three
                            // selected IBetreff rows mean three DeleteBeschreibung calls.
                            foreach (string betreff in deleteRows)
                            {
                                mgr.DeleteBeschreibung(betreff);
                            }

                            // The description list in State is reloaded only after deleting, so
                            // State no longer holds the removed entries.
                            this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungData"] = mgr.GetBetreffList();
                        }
                    }
                }

                this.RefreshList();
            }
        }

        public void VerschlagwortungskniggeCopy()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeCheckWorkItem, nameof(VerschlagwortungskniggeCopy), "PeldeRel.Configuration", this))
            {
                IList<GridRow> selectedRows = this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungSelectedRow"] as IList<GridRow>;

                // Copying needs exactly one selected row; with none or several, nothing is copied
                // and only the list is refreshed.
                if (selectedRows != null && selectedRows.Count == 1)
                {
                    IBetreff copiedBetreff = selectedRows[0].BindedObject as IBetreff;
                    // If the bound object is not an IBetreff, the row is still passed on below,
                    // but without the prefix or the new flag.
                    if (copiedBetreff != null)
                    {
                        // The prefix and IsNew flag are set on the row's bound object itself, so a
                        // BetreffExt of "Abc" becomes "Kopie von Abc"; the new/edit work item then
                        // receives the same row list holding this changed object.
                        copiedBetreff.BetreffExt = "Kopie von " + copiedBetreff.BetreffExt;
                        copiedBetreff.IsNew = true;
                    }

                    // Uses the same named key as the edit path, so the new/edit work item finds
                    // the row the same way the edit dialog does.
                    DependencyResolutionLocatorKey key = Items.RegisterDependency(typeof(IList<GridRow>), "DependencyResolutionLocatorKey.VerschlagwortungskniggeBeschreibungSelectedRows", selectedRows);

                    VerschlagwortungskniggeNewEditWorkItem dlg = this.WorkItems.AddNew<VerschlagwortungskniggeNewEditWorkItem>("PeldeRel.Configuration.Workflow.VerschlagwortungskniggeNewEditWorkItem");
                    dlg.Run();

                    Items.UnregisterDependency(key);
                }

                this.RefreshList();
            }
        }
    }
}
