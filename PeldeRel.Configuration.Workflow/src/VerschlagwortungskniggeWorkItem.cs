/*
 * Drives the tagging-guideline screen: it creates the view once, loads the subject list into
 * shared State when activated, and publishes its action context as the screen gains focus, loses
 * focus and closes. The commands open child work items for new, edit and copy, delete the selected
 * entries after a confirmation prompt, and run a consistency check. The check starts only after a
 * table backup has succeeded. Selected grid rows are read from State under one fixed key, and each
 * command reloads the list when it finishes. Each step calls IsBo() to choose between the two
 * entry kinds and their matching data-manager calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.EventModel;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.ObjectBuilder.ServiceLocatorImpl;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Controls;

using Torderel.Framework.Environment;

namespace PeldeRel.Configuration.Workflow
{
	/// <summary>
	/// Registers the work item under this fixed name, and child work items are added under similar
	/// fixed names.
	/// </summary>
	[WorkItem("PeldeRel.Configuration.Workflow.VerschlagwortungskniggeWorkItem")]
	public sealed class VerschlagwortungskniggeWorkItem : UIWorkItem
	{
		// Fields

        #region Ressources

        private readonly IWorkspace deckWorkspace;
        /// <summary>
        /// Created on the first run and reused on later runs; OnActivated shows it in the deck
        /// workspace.
        /// </summary>
        private Torderel.Framework.PresentationModel.SmartParts.ISmartPart smartPart;

        /// <summary>
        /// Created in OnInitialized, so it already exists when the activate, deactivate and remove
        /// events below carry it.
        /// </summary>
        private VerschlagwortungskniggeActionContext actionContext;

        /// <summary>
        /// Shared through State in OnRunStarted; SaveSettings writes back only entries whose key
        /// has the form "Section.Name".
        /// </summary>
        private readonly Dictionary<string, Interface.Business.IDmsSetting> settingscollection = new Dictionary<string, Interface.Business.IDmsSetting>();


        #endregion

        // Methods


        public VerschlagwortungskniggeWorkItem([Dependency(Name = "DependencyResolutionLocatorKey.deckWorkspaceConfiguration")] IWorkspace deckWorkspace)
		{
			// May be null; OnActivated then loads no list and shows no view.
			this.deckWorkspace = deckWorkspace;
        }

        /// <summary>
        /// Raised from OnActivated with this screen's action context.
        /// </summary>
        [EventPublication("topic://IActionManager/ActivateActionContext")]
		public event EventHandler<ActionContextEventArgs> ActivateActionContext;

		/// <summary>
		/// Raised from OnDeactivated with the same context instance.
		/// </summary>
		[EventPublication("topic://IActionManager/DeactivateActionContext")]
		public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

		/// <summary>
		/// Raised from OnTerminating, after the base class has handled the cancel arguments.
		/// </summary>
		[EventPublication("topic://IActionManager/RemoveActionContext")]
		public event EventHandler<ActionContextEventArgs> RemoveActionContext;


		// Overrides

        protected override void OnInitialized()
        {
            // Every method runs inside a recorder scope named after it, which the using block
            // opens and closes.
            using (DmsRecorder.RecordScope(Reasons.WorkItem, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
            {
                base.OnInitialized();

                // Added to Items once; the three published events always pass this instance.
                this.actionContext = Items.AddNew<VerschlagwortungskniggeActionContext>();
            }
        }

        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItem, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();

                // State receives the same dictionary instance, so changes made through State are
                // what SaveSettings later reads.
                this.State["PeldeRel.Configuration.SettingsCollection"] = this.settingscollection;

                // Guards against adding a second view when the work item is run again.
                if (this.smartPart == null)
                {
                    // The view is created by name through the smart-part manager, with this work
                    // item as its owner.
                    this.smartPart = this.Services.Get<ISmartPartManager>().AddNewSmartPart("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeView", "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeView", this);
                }
                // Called only after smartPart is set, because activation shows that view.
                Activate();
            }
        }

        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItem, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeWorkItem, "OnActivated", "PeldeRel.Configuration", this))
            {
                base.OnActivated();
                // Without a workspace, no list is loaded and no view is shown, but the action
                // context is still activated below.
                if (this.deckWorkspace!=null)
                {
                    // The two modes store their lists under different State keys.
                    if (!this.Services.Get<IDmsDataManger>().IsBo())
                    {
                        // Reloaded on every activation, so coming back to the screen shows current
                        // data.
                        State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungData"] = Services.Get<IDmsDataManger>().GetBetreffList();
                    }
                    else
                    {
                        State["PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungData"] = Services.Get<IDmsDataManger>().GetBoBetreffList();
                    }
                    this.deckWorkspace.Show(this.smartPart);
                }
                // The event is null when nobody has subscribed to the topic.
                if (this.ActivateActionContext != null)
                {
                    this.ActivateActionContext(this, new ActionContextEventArgs(this.actionContext, true, true));
                }                
            }
        }
        protected override void OnDeactivated()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItem, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
            {
                base.OnDeactivated();
                if (this.DeactivateActionContext != null)
                {
                    this.DeactivateActionContext(this, new ActionContextEventArgs(this.actionContext, true, true));
                }
            }
        }


        protected override void OnTerminating(CancelEventArgs args)
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItem, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeWorkItem, "OnTerminating", "PeldeRel.Configuration", this))
            {
                base.OnTerminating(args);
                if (this.RemoveActionContext != null)
                {
                    this.RemoveActionContext(this, new ActionContextEventArgs(this.actionContext, true, true));
                }
            }
        }

        /// <summary>
        /// newEntry true opens an empty editor; false opens the editor for the rows selected in
        /// State.
        /// </summary>
        public void VerschlagwortungskniggeNewEdit(bool newEntry)
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItem, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeWorkItem, "VerschlagwortungskniggeNewEdit", "PeldeRel.Configuration", this))
            {
                // A new entry needs no selection, so no rows are registered for the child work
                // item.
                if (newEntry)
                {
                    if (!this.Services.Get<IDmsDataManger>().IsBo())
                    {
                        this.WorkItems.AddNew<VerschlagwortungskniggeNewEditWorkItem>("PeldeRel.Configuration.Workflow.VerschlagwortungskniggeNewEditWorkItem").Run();
                    }
                    else
                    {
                        this.WorkItems.AddNew<BoVerschlagwortungskniggeNewEditWorkItem>("PeldeRel.Configuration.Workflow.BOVerschlagwortungskniggeNewEditWorkItem").Run();
                    }
                }
                else
                {
                    // If the State value is not an IList<GridRow>, this gives null; no editor
                    // opens then, but the list is still reloaded.
                    IList<GridRow> selectedrows = State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungSelectedRow"] as IList<GridRow>;
                    if (selectedrows != null)
                    {
                        // The rows can be resolved by the child work item only while its Run call
                        // lasts, and are unregistered right after it.
                        DependencyResolutionLocatorKey iObserverSelectedRowsKey = Items.RegisterDependency(typeof(IList<GridRow>), "DependencyResolutionLocatorKey.VerschlagwortungskniggeBeschreibungSelectedRows", selectedrows);
                        if (!this.Services.Get<IDmsDataManger>().IsBo())
                        {
                            this.WorkItems.AddNew<VerschlagwortungskniggeNewEditWorkItem>("PeldeRel.Configuration.Workflow.VerschlagwortungskniggeNewEditWorkItem").Run();
                        }
                        else
                        {
                            this.WorkItems.AddNew<BoVerschlagwortungskniggeNewEditWorkItem>("PeldeRel.Configuration.Workflow.BOVerschlagwortungskniggeNewEditWorkItem").Run();
                        }
                        Items.UnregisterDependency(iObserverSelectedRowsKey);
                    }
                }
                // Reloads the list whether or not the editor changed anything.
                RefreshList();
            }
        }

        public void VerschlagwortungskniggeDelete()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItem, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeWorkItem, "VerschlagwortungskniggeDelete", "PeldeRel.Configuration", this))
            {
                IList<GridRow> selectedrows = State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungSelectedRow"] as IList<GridRow>;
                // Collects only rows whose bound object has the current mode's type; other rows
                // are skipped silently.
                IList<string> betreffIds = new List<string>();
                if (selectedrows != null)
                {
                    foreach (var row in selectedrows)
                    {
                        if (!this.Services.Get<IDmsDataManger>().IsBo())
                        {
                            var item = row.BindedObject as Interface.Business.IBetreff;
                            if (item != null)
                            {
                                // Ids are collected before the prompt, so the rows are read even
                                // if the user then declines.
                                betreffIds.Add(item.Sysrowid);
                            }
                        }
                        else
                        {
                            var item = row.BindedObject as Interface.Business.IBoBetreff;
                            if (item != null)
                            {
                                betreffIds.Add(item.Sysrowid);
                            }
                        }
                    }

                    MessageResult answer;
                    // The prompt is chosen by the count of selected rows, not of collected ids:
                    // one row gets the single-entry message, and any other count, zero included,
                    // gets the other one.
                    if (selectedrows.Count == 1)
                    {
                        answer = this.Services.Get<IMessageManager>().Show<MessageResult>(this, "DMS90012");
                    }
                    else
                    {
                        answer = this.Services.Get<IMessageManager>().Show<MessageResult>(this, "DMS90013");
                    }
                    // Any answer but Yes leaves the data unchanged; the list is still reloaded at
                    // the end.
                    if (answer == MessageResult.Yes)
                    {
                        IDmsDataManger iWertManager = this.Services.Get<IDmsDataManger>();

                        if (iWertManager != null)
                        {
                            // Entries are deleted one call at a time, and the list is fetched once
                            // after the loop.
                            foreach (string s in betreffIds)
                            {
                                if (!this.Services.Get<IDmsDataManger>().IsBo())
                                {
                                    iWertManager.DeleteBeschreibung(s);
                                }
                                else
                                {
                                    iWertManager.DeleteBoBeschreibung(s);
                                }
                            }
                            if (!this.Services.Get<IDmsDataManger>().IsBo())
                            {
                                State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungData"] = iWertManager.GetBetreffList();
                            }
                            else
                            {
                                State["PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungData"] = iWertManager.GetBoBetreffList();
                            }
                        }
                    }
                }
                RefreshList();
            }
        }

        public void VerschlagwortungskniggeCopy()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItem, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeWorkItem, "VerschlagwortungskniggeCopy", "PeldeRel.Configuration", this))
            {
                IList<GridRow> selectedrows = State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungSelectedRow"] as IList<GridRow>;
                // Copying needs exactly one selected row; otherwise no editor opens and the list
                // is only reloaded.
                if (selectedrows != null && selectedrows.Count == 1)
                {
                    if (!this.Services.Get<IDmsDataManger>().IsBo())
                    {
                        var item = selectedrows[0].BindedObject as Interface.Business.IBetreff;
                        if (item != null)
                        {
                            // Changes the bound object in place: an entry "Abc" reaches the editor
                            // as "Kopie von Abc" with IsNew set to true.
                            item.BetreffExt = "Kopie von " + item.BetreffExt;
                            item.IsNew = true;
                        }

                        // Same pattern as editing: the selected rows can be resolved only while
                        // the child's Run call lasts.
                        DependencyResolutionLocatorKey iObserverSelectedRowsKey = Items.RegisterDependency(typeof(IList<GridRow>), "DependencyResolutionLocatorKey.VerschlagwortungskniggeBeschreibungSelectedRows", selectedrows);
                        this.WorkItems.AddNew<VerschlagwortungskniggeNewEditWorkItem>("PeldeRel.Configuration.Workflow.VerschlagwortungskniggeNewEditWorkItem").Run();
                        Items.UnregisterDependency(iObserverSelectedRowsKey);
                    }
                    else
                    {
                        var item = selectedrows[0].BindedObject as Interface.Business.IBoBetreff;
                        if (item != null)
                        {
                            item.BetreffExt = "Kopie von " + item.BetreffExt;
                            item.IsNew = true;
                        }

                        DependencyResolutionLocatorKey iObserverSelectedRowsKey = Items.RegisterDependency(typeof(IList<GridRow>), "DependencyResolutionLocatorKey.VerschlagwortungskniggeBeschreibungSelectedRows", selectedrows);
                        this.WorkItems.AddNew<BoVerschlagwortungskniggeNewEditWorkItem>("PeldeRel.Configuration.Workflow.BOVerschlagwortungskniggeNewEditWorkItem").Run();
                        Items.UnregisterDependency(iObserverSelectedRowsKey);
                    }
                }
                RefreshList();
            }
        }

        /// <summary>
        /// True only when the State selection is a row list with exactly one entry; null or any
        /// other count gives false.
        /// </summary>
        public bool OneSelectedRow()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItem, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeWorkItem, "OneSelectedRow", "PeldeRel.Configuration", this))
            {
                IList<GridRow> selectedrows = State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungSelectedRow"] as IList<GridRow>;
                if (selectedrows != null && selectedrows.Count == 1)
                {
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// Applies every collected setting through the access controller, one key at a time.
        /// </summary>
        public void SaveSettings()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItem, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeWorkItem, "SaveSettings", "PeldeRel.Configuration", this))
            {
                foreach (var element in this.settingscollection)
                {
                    var value = element.Value;
                    // Keys with no dot are skipped, and so are keys that split into anything but
                    // two parts: "Ini.Path" gives section "Ini" and name "Path", while "A.B.C"
                    // gives three parts and is ignored.
                    if (element.Key.Contains("."))
                    {
                        string[] parts = element.Key.Split('.');
                        if (parts.Length == 2)
                        {
                            // An entry flagged for deletion is removed, whatever its value.
                            if (element.Value.DeleteEntry)
                            {
                                Services.Get<ISaperionAccessController>().DeleteString(parts[0], parts[1], 1);
                            }
                            else
                            {
                                // A value that equals its original is not written back.
                                if (value.Value != value.OriginalValue) Services.Get<ISaperionAccessController>().WriteString(parts[0], parts[1], value.Value, 1);
                            }
                        }
                    }

                }
            }
        }

        public bool IsK0000128Installed()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItem, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeWorkItem, "IsK0000128Installed", "PeldeRel.Configuration", this))
            {
                // Reports whether the environment manager lists that component as successfully
                // installed.
                var component = this.Services.Get<IEnvironmentManager>().GetComponent("K0000128");
                return component != null && component.IsSuccessfullyInstalled();
            }
        }

        /// <summary>
        /// The check work item runs only if the backup returns true; if the backup fails, nothing
        /// runs and the list is not reloaded.
        /// </summary>
        public void VerschlagwortungskniggeRunCheck()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItem, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeWorkItem, "VerschlagwortungskniggeRunCheck", "PeldeRel.Configuration", this))
            {
                if (this.DoBackUpOfVerschlagwortungsknigge())
                {
                    this.WorkItems.AddNew<Allgemein.Verschlagwortungsknigge.VerschlagwortungskniggeCheckWorkItem>("PeldeRel.Configuration.Workflow.VerschlagwortungskniggeCheckWorkItem").Run();
                    RefreshList();
                }
            }
        }

        /// <summary>
        /// Stores the fresh list under the State key of the current mode.
        /// </summary>
        private void RefreshList()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItem, OpCodes.KonfigToolWorkflowModule.VerschlagwortungskniggeWorkItem, "RefreshList", "PeldeRel.Configuration", this))
            {
                if (!this.Services.Get<IDmsDataManger>().IsBo())
                {
                    State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungData"] = Services.Get<IDmsDataManger>().GetBetreffList();
                }
                else
                {
                    State["PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungData"] = Services.Get<IDmsDataManger>().GetBoBetreffList();
                }
            }
        }

        /// <summary>
        /// Backs up the table into a timestamped folder under the first usable component's data
        /// path, and returns whether that worked.
        /// </summary>
        private bool DoBackUpOfVerschlagwortungsknigge()
        {
            var w10Env = this.Services.Get<IEnvironmentManager>().GetComponent("K0000153");

            // If this component is installed but has an empty data path, the method returns false
            // without trying the second component.
            if (w10Env != null && w10Env.IsSuccessfullyInstalled())
            {
                if (!string.IsNullOrEmpty(w10Env.ActiveDataPathData))
                {
                    string backUpPath = w10Env.ActiveDataPathData + "\\";
                    // The timestamp parts are joined with underscores and have no zero padding,
                    // and a CSS subfolder is appended, giving
                    // dataPath\Knigge_<year>_<month>_<day>_<hour>_<minute>_<second>\CSS.
                    string backUpFolder = "Knigge_" + System.DateTime.Now.Year + "_" + System.DateTime.Now.Month + "_" + System.DateTime.Now.Day + "_" + System.DateTime.Now.Hour + "_" + System.DateTime.Now.Minute + "_" + System.DateTime.Now.Second + "\\CSS";
                    if (this.Services.Get<ISaperionAccessController>().BackUpTable("N_BETREFF_EXT", backUpPath + backUpFolder))
                    {
                        return true;
                    }
                }
            }
            else
            {
                // Fallback used when the first component is missing or not successfully installed;
                // this component's install state is not checked.
                var k5161Env = this.Services.Get<IEnvironmentManager>().GetComponent("K0005161");

                if (k5161Env != null && !string.IsNullOrEmpty(k5161Env.ActiveDataPathData))
                {
                    string backUpPath = k5161Env.ActiveDataPathData + "\\";
                    string backUpFolder = "Knigge_" + System.DateTime.Now.Year + "_" + System.DateTime.Now.Month + "_" + System.DateTime.Now.Day + "_" + System.DateTime.Now.Hour + "_" + System.DateTime.Now.Minute + "_" + System.DateTime.Now.Second + "\\CSS";
                    if (this.Services.Get<ISaperionAccessController>().BackUpTable("N_BETREFF_EXT", backUpPath + backUpFolder))
                    {
                        return true;
                    }
                }

            }
            // Reached when no data path is set or BackUpTable reports failure.
            return false;
        }
    }
}
