/*
 * Drives the screen for maintaining document statuses and receipt (Beleg) statuses. OnInitialized
 * creates the action context. OnRunStarted adds the view once, seeds a special status set for
 * installation scenarios 5 and 7 if that has not happened yet, loads both status lists into State
 * and activates the work item; OnActivated then shows the view and publishes the action context.
 * The new, delete and rename methods each run a child work item, hand over the selected status
 * through a temporary dependency registration, and reload the affected list. SaveSettings writes
 * both lists from State back through the data manager.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using PeldeRel.Configuration.Interface.OpCodes;
using PeldeRel.Configuration.Interface.Services;
using PeldeRel.Configuration.Workflow.Allgemein;
using PeldeRel.Configuration.Workflow.Allgemein.Status;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Workflow
{
	/// <summary>
	/// Workflow: Dokumentstatus
	/// </summary>
	[WorkItem("PeldeRel.Configuration.Workflow.DokumentstatusWorkItem")]
	public sealed class DokumentstatusWorkItem : UIWorkItem
	{
	    /// <summary>
	    /// Injected workspace the view is shown in; when it is null, OnActivated skips showing the
	    /// view but still publishes the actions.
	    /// </summary>
	    private readonly IWorkspace deckWorkspace;
	    /// <summary>
	    /// Created on the first run only and reused afterwards, so the view is added to the smart
	    /// part manager once per work item.
	    /// </summary>
	    private ISmartPart smartPart;
	    /// <summary>
	    /// Kept in a field so the same context instance is handed out on activation and withdrawn
	    /// again on deactivation.
	    /// </summary>
	    private DokumentstatusActionContext actionContext;
	    
	    /// <summary>
	    /// Initisiert das Dokumentstatus Workitem
	    /// </summary>
	    /// <param name="deckWorkspace">Workspace in unserem Swapper</param>
	    public DokumentstatusWorkItem([Dependency(Name = "DependencyResolutionLocatorKey.deckWorkspaceConfiguration")] IWorkspace deckWorkspace)
		{
            this.deckWorkspace = deckWorkspace;
		}

		///<summary>
		/// Speichert was der Aktuelle Installationsszenario ist
		///</summary>
		public int Szenario { get; set; }
        
        /// <summary>
        /// Wenn die aktuelle ActionContext wechselt, wird das Event ausgelöst, welches von dem ActionManager empfangen wird. 
        /// Dieser leitet die Actions entsprechend an die UI weiter
        /// </summary>
        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        /// <summary>
        /// Wenn die aktuelle ActionContext wird deactiviert, wird das Event ausgelöst, welches von dem ActionManager empfangen wird. 
        /// </summary>
        [EventPublication("topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

	    
        /// <summary>
        /// Wird vom Framework aufgerufen nachdem alle Annotationen aufgelöst wurden.
        /// Wir bekommen die Kontrolle und können die initiale Ansicht starten lassen.
        /// </summary>
        protected override void OnInitialized()
        {
	        using (DmsRecorder.RecordScope(Reasons.UnitTestOne, KonfigToolWorkflowModule.DokumentstatusWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
	        {
		        // The base initialization runs first; the action context is then created in this
		        // work item's Items, so it exists before any run or activation needs it.
		        base.OnInitialized();

		        // Die aktuelle Aktionscontext erzeugen bzw. zurückholen.
		        this.actionContext = this.Items.AddNew<DokumentstatusActionContext>();
	        }
        }

        /// <summary>
        /// Wird aufgerufen, wenn der Workflow gestartet wird
        /// </summary>
        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.UnitTestOne, KonfigToolWorkflowModule.DokumentstatusWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
            {
	            base.OnRunStarted();

	            // Guards against adding a second view when the work item is run again.
	            if (this.smartPart == null)
	            {
		            this.smartPart = this.Services.Get<ISmartPartManager>().AddNewSmartPart("PeldeRel.Configuration.Presentation.DokumentstatusView", "PeldeRel.Configuration.Presentation.DokumentstatusView", this);
	            }

	            // Read on every run and kept in Szenario; it decides whether the special status
	            // set below is considered at all.
	            this.Szenario = this.Services.Get<IDmsDataManger>().GetInstallSzenario();

	            if ((this.Szenario == 5) || (this.Szenario == 7)) // 5 = UMarkt Business, 7 = Public Sector
		        {
			        // The stored property acts as a one-time flag for the seeding below.
			        string umarktOrPublicSectorStatusSet = this.Services.Get<IDmsDataManger>().GetEigenschaftenValue("UMarktOrPublicSectorStatusSet");
			        // Seeding runs only while the property is null or empty; once it has been set
			        // to "1" below, later runs see a non-empty value and skip it, and any other
			        // non-empty value skips it too.
			        if (string.IsNullOrEmpty(umarktOrPublicSectorStatusSet) && umarktOrPublicSectorStatusSet != "1")
			        {
                        // Beleg und DokumentStatus bei U-Markt bzw. PublicSector setzen
				        this.Services.Get<IDmsDataManger>().SetBelegstatusForUMarktRp();
				        // Receipt statuses are seeded before document statuses, and the flag is
				        // written last, so if either call throws, the flag stays unset and the
				        // next run tries the seeding again.
				        this.Services.Get<IDmsDataManger>().SetDokumentstatusForUMarktRp();
				        // Marks the seeding as done so later runs in scenario 5 or 7 do not seed
				        // again.
				        this.Services.Get<IDmsDataManger>().SetEigenschaftenValue("UMarktOrPublicSectorStatusSet", "1");
			        }
		        }
		        

	            // Loaded after the seeding step so the list already contains any seeded statuses.
	            var dokumentstatusData = this.Services.Get<IDmsDataManger>().GetDokumentstatusData();
	            // SaveSettings reads this State key and RefreshDokumentstatusList replaces it, so
	            // all three must use the same key and list type.
	            this.State["PeldeRel.Configuration.DokumentstatusData"] = dokumentstatusData;

	            var belegstatusData = this.Services.Get<IDmsDataManger>().GetBelegstatusData();
	            // Same rule as the document status list, with its own key used by SaveSettings and
	            // RefreshBelegStatusList.
	            this.State["PeldeRel.Configuration.BelegstatusData"] = belegstatusData;

	            // Activating the work item leads to OnActivated, which shows the view and
	            // publishes the actions; the lists are stored in State before this so they are
	            // there when the view is shown.
	            this.Activate();
            }
        }

        /// <summary>
        /// Wird vom Framework aufgerufen nachdem das Workitem aktiv war.
        /// Wir bekommen hier die Kontrolle um die Ansicht entsprechend zu zeigen.
        /// </summary>
        protected override void OnActivated()
        {
	        using (DmsRecorder.RecordScope(Reasons.UnitTestOne, KonfigToolWorkflowModule.DokumentstatusWorkItem, "OnActivated", "PeldeRel.Configuration", this))
	        {
		        base.OnActivated();

		        if (this.deckWorkspace != null)
		        {
			        // Shows the single smart part created in OnRunStarted, so each Activate call
			        // from the refresh methods re-shows the existing view rather than adding a new
			        // one.
			        this.deckWorkspace.Show(this.smartPart);
		        }

		        // Die Actions über den Aktionscontext an das Framework weiterleiten.
		        this.ActivateActionContext?.Invoke(this, new ActionContextEventArgs(this.actionContext, true, true));
	        }
        }

        /// <summary>
        /// Wird vom Framework aufgerufen, wenn das Workitem nicht mehr aktiv ist.
        /// </summary>
        protected override void OnDeactivated()
        {
            using (DmsRecorder.RecordScope(Reasons.UnitTestOne, KonfigToolWorkflowModule.DokumentstatusWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
            {
                // Base deactivation runs first, then the context published in OnActivated is
                // withdrawn with the same instance and flags.
                base.OnDeactivated();

                // Die Actions aus der Applikation wieder entfernen.
                this.DeactivateActionContext?.Invoke(this, new ActionContextEventArgs(this.actionContext, true, true));
            }
        }
        
        /// <summary>
        /// Speichert die Änderungen auf der Datenbank
        /// </summary>
        public void SaveSettings()
        {
            // The as cast yields null when the key is missing or holds another type, and that null
            // is passed to SetDokumentstatus unchanged.
            var dokumentstatusData = this.State["PeldeRel.Configuration.DokumentstatusData"] as System.Collections.Generic.IList<PeldeRel.Configuration.Interface.Business.IStatus>;
            this.Services.Get<IDmsDataManger>().SetDokumentstatus(dokumentstatusData);

            // Receipt statuses are written after document statuses, with the same null rule for
            // the cast.
            var belegstatusData = this.State["PeldeRel.Configuration.BelegstatusData"] as System.Collections.Generic.IList<PeldeRel.Configuration.Interface.Business.IStatus>;
            this.Services.Get<IDmsDataManger>().SetBelegstatus(belegstatusData);
        }
	

        /// <summary>
        /// Einen neuen Dokumentstatus Eintrag erstellen
        /// </summary>
        public void NewDokumentstatusEntry()
        {
            using (DmsRecorder.RecordScope(Reasons.UnitTestOne, KonfigToolWorkflowModule.DokumentstatusWorkItem, "NewDokumentstatusEntry", "PeldeRel.Configuration", this))
            {
	            var newEntry = this.WorkItems.AddNew<Allgemein.DokumentstatusNewEntryWorkItem>("PeldeRel.Configuration.Workflow.DokumentstatusNewEntryWorkItem");
	            // The list is reloaded after Run whether or not the child actually stored a new
	            // entry, so the screen always reflects the current database state.
	            newEntry.Run();
	            this.RefreshDokumentstatusList();
            }
        }

        /// <summary>
        /// Einen neuen Belegstatus Eintrag erstellen
        /// </summary>
        public void NewBelegstatusEntry()
        {
            using (DmsRecorder.RecordScope(Reasons.UnitTestOne, KonfigToolWorkflowModule.DokumentstatusWorkItem, "NewBelegstatusEntry", "PeldeRel.Configuration", this))
            {
	            var newEntry = this.WorkItems.AddNew<BelegstatusNewEntryWorkItem>("PeldeRel.Configuration.Workflow.BelegstatusNewEntryWorkItem");
	            // Same flow as for document statuses, with the receipt status child work item and
	            // list.
	            newEntry.Run();
	            this.RefreshBelegStatusList();
            }
        }

        /// <summary>
        /// Einen Dokumentsstats Eintrag löschen
        /// </summary>
        public void DeleteDokumentstatusEntry()
        {
            using (DmsRecorder.RecordScope(Reasons.UnitTestOne, KonfigToolWorkflowModule.DokumentstatusWorkItem, "DeleteDokumentstatusEntry", "PeldeRel.Configuration", this))
            {
				// Gewählten Eintrag holen
	            PeldeRel.Configuration.Interface.Business.IStatus dokumentstatus = this.State["PeldeRel.Configuration.DokumentstatusSelectedRow"] as PeldeRel.Configuration.Interface.Business.IStatus;
	            // When no row is selected or the State value is not an IStatus, the method does
	            // nothing, not even a refresh.
	            if (dokumentstatus != null)
	            {
		            // Nachschauen ob noch Dokumente damit existieren
		            var documents = this.Services.Get<IDmsDataManger>().ExistDocumentsWithDokumentstatus(dokumentstatus);
		            // Only a status that no document uses is deleted directly here; otherwise the
		            // decision is handed to the delete child work item below.
		            if (documents.Count == 0)
		            {
			            // The status is deleted before the filter check, which then looks up saved
			            // filters on the Document.DokuStatus field by the StatusBez of the deleted
			            // object still held in memory.
			            this.Services.Get<IDmsDataManger>().DeleteDokumentstatus(dokumentstatus);

			            // Wenn dieser Eintrag in Filtern verwendet wird kommt eine Wizard Seite die darauf hinweist, dass dieser Eintrag in Filtern verwendet wird.
			            if (this.Services.Get<IDmsDataManger>().GetFilterWhereStatusChange("Document.DokuStatus", dokumentstatus.StatusBez).Count > 0)
			            {
                            // Gewählten Eintrag übergeben, damit der Wizard in diesem SubWorkitem zur Verfügung steht
				            Torderel.Framework.ObjectBuilder.DependencyResolutionLocatorKey dependencyStatus = this.Items.RegisterDependency(typeof(PeldeRel.Configuration.Interface.Business.IStatus), "DependencyResolutionLocatorKey.DokumentstatusFilterUpdateOldStatus", dokumentstatus);
				            // The status is registered under the FilterUpdateOldStatus key before
				            // the child is created, so the child can resolve it while it is built
				            // and run; it is unregistered right after Run so it does not remain in
				            // Items for later children.
				            var filterUpdate = this.WorkItems.AddNew<DokumentstatusFilterUpdateWorkItem>("PeldeRel.Configuration.Workflow.DokumentstatusFilterUpdateWorkItem");
				            filterUpdate.Run();
				            this.Items.UnregisterDependency(dependencyStatus);
			            }
		            }
		            else
		            {
                        // Gewählten Eintrag übergeben, damit der Wizard in diesem SubWorkitem zur Verfügung steht
			            Torderel.Framework.ObjectBuilder.DependencyResolutionLocatorKey dependencyStatus = this.Items.RegisterDependency(typeof(PeldeRel.Configuration.Interface.Business.IStatus), "DependencyResolutionLocatorKey.DokumentstatusSelectedRow", dokumentstatus);
			            // When documents still use the status, it is not deleted here; the delete
			            // child work item receives it under the SelectedRow key instead and is
			            // given the case.
			            var newEntry = this.WorkItems.AddNew<DokumentstatusDeleteWorkItem>("PeldeRel.Configuration.Workflow.DokumentstatusDeleteWorkItem");
			            newEntry.Run();
			            this.Items.UnregisterDependency(dependencyStatus);
		            }


		            // Runs in both branches, so the list is reloaded whether the status was
		            // deleted here or handed to a child.
		            this.RefreshDokumentstatusList();
	            }
            }
        }


        /// <summary>
        /// Einen Belegstatus Eintrag löschen
        /// </summary>
        public void DeleteBelegstatusEntry()
        {
            using (DmsRecorder.RecordScope(Reasons.UnitTestOne, KonfigToolWorkflowModule.DokumentstatusWorkItem, "DeleteBelegstatusEntry", "PeldeRel.Configuration", this))
            {
				// Gewählten Eintrag holen
	            PeldeRel.Configuration.Interface.Business.IStatus belegstatus = this.State["PeldeRel.Configuration.BelegstatusSelectedRow"] as PeldeRel.Configuration.Interface.Business.IStatus;
	            // Same selection rule as for document statuses: nothing happens without a selected
	            // IStatus.
	            if (belegstatus != null)
	            {
		            // Nachschauen ob noch Dokumente damit existieren
		            var documents = this.Services.Get<IDmsDataManger>().ExistDocumentsWithBelegStatus(belegstatus);
		            if (documents.Count == 0)
		            {
			            // Deleted before the filter lookup, which uses the Beleg.BelegStatus field
			            // and the deleted status's StatusBez.
			            this.Services.Get<IDmsDataManger>().DeleteBelegstatus(belegstatus);

			            // Wenn dieser Eintrag in Filtern verwendet wird kommt eine Wizard Seite die darauf hinweist, dass dieser Eintrag in Filtern verwendet wird.
			            if (this.Services.Get<IDmsDataManger>().GetFilterWhereStatusChange("Beleg.BelegStatus", belegstatus.StatusBez).Count > 0)
			            {
                            // Gewählten Eintrag übergeben, damit der Wizard in diesem SubWorkitem zur Verfügung steht
				            Torderel.Framework.ObjectBuilder.DependencyResolutionLocatorKey dependencyStatus = this.Items.RegisterDependency(typeof(PeldeRel.Configuration.Interface.Business.IStatus), "DependencyResolutionLocatorKey.BelegstatusFilterUpdateOldStatus", belegstatus);
				            // Uses the receipt status FilterUpdateOldStatus key, registered before
				            // creation and removed after Run, like the document status branch.
				            var filterUpdate = this.WorkItems.AddNew<BelegstatusFilterUpdateWorkItem>("PeldeRel.Configuration.Workflow.BelegstatusFilterUpdateWorkItem");
				            filterUpdate.Run();
				            this.Items.UnregisterDependency(dependencyStatus);
			            }
		            }
		            else
		            {
                        // Gewählten Eintrag übergeben, damit der Wizard in diesem SubWorkitem zur Verfügung steht
			            Torderel.Framework.ObjectBuilder.DependencyResolutionLocatorKey dependencyStatus = this.Items.RegisterDependency(typeof(PeldeRel.Configuration.Interface.Business.IStatus), "DependencyResolutionLocatorKey.BelegstatusSelectedRow", belegstatus);
			            // Documents still use this receipt status, so the delete child work item
			            // gets it under the BelegstatusSelectedRow key instead of deleting here.
			            var newEntry = this.WorkItems.AddNew<BelegstatusDeleteWorkItem>("PeldeRel.Configuration.Workflow.BelegstatusDeleteWorkItem");
			            newEntry.Run();
			            this.Items.UnregisterDependency(dependencyStatus);
		            }


		            // Reloads the receipt status list in both branches.
		            this.RefreshBelegStatusList();
	            }
            }
        }

		/// <summary>
		/// Einen Dokumentstatus Eintrag umbenennen
		/// </summary>
		public void RenameDokumentstatusEntry()
		{
			using (DmsRecorder.RecordScope(Reasons.UnitTestOne, KonfigToolWorkflowModule.DokumentstatusWorkItem, "RenameDokumentstatusEntry", "PeldeRel.Configuration", this))
			{
				// Gewählten Eintrag holen
				PeldeRel.Configuration.Interface.Business.IStatus dokumentstatus = this.State["PeldeRel.Configuration.DokumentstatusSelectedRow"] as PeldeRel.Configuration.Interface.Business.IStatus;
				if (dokumentstatus != null)
				{
					// Gewählten Eintrag übergeben, damit der Wizard in diesem SubWorkitem zur Verfügung steht
					Torderel.Framework.ObjectBuilder.DependencyResolutionLocatorKey dependencyStatus = this.Items.RegisterDependency(typeof(PeldeRel.Configuration.Interface.Business.IStatus), "DependencyResolutionLocatorKey.DokumentstatusSelectedRow", dokumentstatus);
					// The rename child work item finds the selected status under the SelectedRow
					// key, the same key the delete child uses.
					var newEntry = this.WorkItems.AddNew<DokumentstatusRenameWorkItem>("PeldeRel.Configuration.Workflow.DokumentstatusRenameWorkItem");
					newEntry.Run();
					this.Items.UnregisterDependency(dependencyStatus);
				}
				// Reloads even when nothing was selected and no child ran.
				this.RefreshDokumentstatusList();
			}
		}

		/// <summary>
		/// Einen Belegstatus Eintrag umbenennen
		/// </summary>
		public void RenameBelegstatusEntry()
		{
			using (DmsRecorder.RecordScope(Reasons.UnitTestOne, KonfigToolWorkflowModule.DokumentstatusWorkItem, "RenameBelegstatusEntry", "PeldeRel.Configuration", this))
			{
				// Gewählten Eintrag holen
				PeldeRel.Configuration.Interface.Business.IStatus dokumentstatus = this.State["PeldeRel.Configuration.BelegstatusSelectedRow"] as PeldeRel.Configuration.Interface.Business.IStatus;
				// Despite its name, the variable holds the receipt status read from the
				// BelegstatusSelectedRow key.
				if (dokumentstatus != null)
				{
					// Gewählten Eintrag übergeben, damit der Wizard in diesem SubWorkitem zur Verfügung steht
					Torderel.Framework.ObjectBuilder.DependencyResolutionLocatorKey dependencyStatus = this.Items.RegisterDependency(typeof(PeldeRel.Configuration.Interface.Business.IStatus), "DependencyResolutionLocatorKey.BelegstatusSelectedRow", dokumentstatus);
					// The receipt status rename child work item resolves the status under the
					// BelegstatusSelectedRow key while it runs.
					var newEntry = this.WorkItems.AddNew<BelegstatusRenameWorkItem>("PeldeRel.Configuration.Workflow.BelegstatusRenameWorkItem");
					newEntry.Run();
					this.Items.UnregisterDependency(dependencyStatus);
				}
				// Reloads the receipt status list whether or not a rename ran.
				this.RefreshBelegStatusList();
			}
		}

		/// <summary>
		/// Dokumentstatus Liste neu aufbauen
		/// </summary>
		public void RefreshDokumentstatusList()
        {
            using (DmsRecorder.RecordScope(Reasons.UnitTestOne, KonfigToolWorkflowModule.DokumentstatusWorkItem, "RefreshDokumentstatusList", "PeldeRel.Configuration", this))
            {
	            // Fetches a fresh list from the data manager; edits held only in the previous
	            // State list and not yet written by SaveSettings are no longer in State after
	            // this.
	            var dokumentstatusData = this.Services.Get<IDmsDataManger>().GetDokumentstatusData();
                this.State["PeldeRel.Configuration.DokumentstatusData"] = dokumentstatusData;
                // Activate re-shows the view and republishes the action context, so the view is
                // shown again with the new State list.
                this.Activate();
            }
        }

        /// <summary>
        /// Belegstatus Liste neu aufbauen
        /// </summary>
        public void RefreshBelegStatusList()
        {
            using (DmsRecorder.RecordScope(Reasons.UnitTestOne, KonfigToolWorkflowModule.DokumentstatusWorkItem, "RefreshBelegStatusList", "PeldeRel.Configuration", this))
            {
	            // Same replacement as for document statuses: unsaved edits in the old receipt
	            // status list drop out of State here.
	            var belegstatusData = this.Services.Get<IDmsDataManger>().GetBelegstatusData();
	            this.State["PeldeRel.Configuration.BelegstatusData"] = belegstatusData;
	            this.Activate();
            }
        }
	}
}
