/*
 * Runs the Office-integration settings tab for one Office application, chosen by the string
 * injected at construction. On run it shows its view, starts background mask-name lookups and
 * loads each profile kind into shared State. It gathers the validation failures under one key. UI
 * handlers read the selected profile and the lists back from State and edit the lists in place.
 * They open child dialogs by registering named dependencies around a child work item's Run, then
 * write marker values to State. Edits stay in memory until SaveSettings validates every list and
 * writes them all. ResetStandard backs up an ini file, resets through the service and reloads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using PeldeRel.Configuration.Data.Model;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Collections;
using Torderel.Framework.Environment;
using Torderel.Framework.EventModel;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;
using OiApplication = Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiApplication;

namespace PeldeRel.Configuration.Workflow.OfficeIntegration
{
	/// <summary>
	/// This WorkItem manages the Office integration.
	/// </summary>
	[WorkItem("PeldeRel.Configuration.Workflow.OfficeIntegrationStandardWorkItem")]
	public sealed class OfficeIntegrationStandardWorkItem
		: UIWorkItem
	{
		#region Fields

		/// <summary>
		/// Created once in OnInitialized and passed, unchanged, with each of the three
		/// action-context events this work item publishes, so all three refer to the same context
		/// object.
		/// </summary>
		private OfficeIntegrationStandardActionContext actionContext;
		/// <summary>
		/// Host workspace the view is shown in on activation; when it is null, activation still
		/// publishes its event but shows nothing.
		/// </summary>
		private readonly IWorkspace deckWorkspace;
		/// <summary>
		/// Application name as text; GetSelectedOiApplication compares it with the OiApplication
		/// names, so only an exact, case-sensitive match such as "Excel" selects an application.
		/// </summary>
		private readonly string oiApplication;
		/// <summary>
		/// Created lazily on the first run and then reused, so running this work item again does
		/// not add a second view.
		/// </summary>
		private ISmartPart smartPart;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="OfficeIntegrationStandardWorkItem"/> class.
		/// </summary>
		/// <param name="deckWorkspace">
		/// The deck workspace configured.
		/// </param>
		/// <param name="oiApplication">
		/// The current Office applicationconfigured.
		/// </param>
		public OfficeIntegrationStandardWorkItem([Dependency(Name = "DependencyResolutionLocatorKey.deckWorkspaceConfiguration")] IWorkspace deckWorkspace,
			[Dependency(Name = "DependencyResolutionLocatorKey.SettingsSmartPartKey")] string oiApplication)
		{
			// Both values come from named dependency registrations, so a parent must register them
			// under these names before it creates this work item.
			this.deckWorkspace = deckWorkspace;
			this.oiApplication = oiApplication;
		}

		#endregion

		#region Events

		/// <summary>
		/// Occurs when an action context is activated in the <see cref="IActionManager"/>.
		/// </summary>
		[EventPublication("topic://IActionManager/ActivateActionContext")]
		public event EventHandler<ActionContextEventArgs> ActivateActionContext;

		/// <summary>
		/// Occurs when an action context is deactivated in the <see cref="IActionManager"/>.
		/// </summary>
		[EventPublication("topic://IActionManager/DeactivateActionContext")]
		public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

		/// <summary>
		/// Occurs when an action context is removed in the <see cref="IActionManager"/>.
		/// </summary>
		[EventPublication("topic://IActionManager/RemoveActionContext")]
		public event EventHandler<ActionContextEventArgs> RemoveActionContext;

		#endregion

		#region Actions

		#region Protected methods

		/// <summary>
		/// Called once after the presenter was initialized.
		/// </summary>
		protected override void OnInitialized()
		{
			// Every method here opens a recorder scope named after itself; the using block ends
			// the scope whether the method returns normally or throws.
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
			{
				base.OnInitialized();
				// The action context is created through Items after base initialization, so the
				// container builds it and this work item keeps the reference for its events.
				this.actionContext = Items.AddNew<OfficeIntegrationStandardActionContext>();
			}
		}

		/// <summary>
		/// Called by the parent when this WorkItem is added for processing.
		/// </summary>
		/// <remarks>
		/// Override this method to perform work when this WorkItem is started by its parent.
		/// </remarks>
		protected override void OnRunStarted()
		{
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
			{
				base.OnRunStarted();

				#region init smart part on 'Office Einstellungen' tab

				// The null check keeps a single view per work item even if OnRunStarted runs more
				// than once.
				if (this.smartPart == null)
				{
					// AddNewSmartPart receives the view name twice and this work item; the
					// returned smart part is kept for OnActivated to show in the deck workspace.
					this.smartPart = this.Services.Get<ISmartPartManager>().AddNewSmartPart(
						@"PeldeRel.Configuration.Presentation.OfficeIntegrationStandardView",
						@"PeldeRel.Configuration.Presentation.OfficeIntegrationStandardView",
						this);
				}

				#endregion

				// Get archive mask names on a background thread for the Office integration sheets
				if (Services.Get<IDmsDataManger>().IsBo())
				{
					// Mask names are fetched with Task.Run so the UI thread is not blocked. State
					// holds the Task itself, not the names, so readers must wait for the task or
					// check it. Which code is passed depends only on IsBo.
					State["PeldeRel.Configuration.OiArchiveMasks"] =
						Task.Run(() => Services.Get<ISaperionAccessController>().GetMaskNames("I_KAMMER"));
				}
				else
				{
					State["PeldeRel.Configuration.OiArchiveMasks"] =
						Task.Run(() => Services.Get<ISaperionAccessController>().GetMaskNames("I_ARCHIV"));
				}
				// The record-query mask lookup starts alongside the archive one; both may still be
				// running while GetData and Activate continue on this thread.
				State["PeldeRel.Configuration.OiRecordQMasks"] =
						Task.Run(() => Services.Get<ISaperionAccessController>().GetMaskNames("I_BELEG"));

				// GetData must run before Activate so the lists are in State when the view is
				// shown. Through GetSelectedOiApplication it also writes the selected-application
				// key that GetSectionKey later depends on.
				this.GetData();

				// Activation leads to OnActivated, which shows the view and publishes the
				// activation event with the action context.
				this.Activate();
			}
		}

		/// <summary>
		/// Loads every profile kind for the selected application and stores each list under its own
		/// State key. The validation results of all lists are merged into one dictionary. Outlook
		/// gets a mail-archive list instead of an archive list, so only one of those two keys is
		/// written per call. Dictionary.Add throws on a duplicate key, so keys returned for
		/// different kinds must not repeat. Example: for Word, two failing add profiles and one
		/// failing query profile leave three entries.
		/// </summary>
		private void GetData()
		{
			// Besides returning the application, this call records its name in State, which
			// GetSectionKey reads later.
			OiApplication selectedOiApplication = GetSelectedOiApplication();
			
			var invalidProfileList = new Dictionary<string, OiProfileBase>();

            // Only Outlook takes this branch; Word, Excel and PowerPoint load archive profiles
            // instead.
            if (selectedOiApplication == OiApplication.Outlook)
            {
                // archive email profiles
                var archiveMailProfileList = this.Services.Get<IOfficeIntegrationService>().GetOiProfilesArchiveMail(selectedOiApplication);
                this.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList"] = archiveMailProfileList;
                // Each list is cast to the base type and copied with ToList so ValidateProfiles
                // receives a List<OiProfileBase>; each returned pair is copied into the shared
                // dictionary.
                foreach (var entry in Services.Get<IOfficeIntegrationService>().ValidateProfiles(archiveMailProfileList.Cast<OiProfileBase>().ToList()))
	            {
	                invalidProfileList.Add(entry.Key, entry.Value);
	            }
            }
            else
            {
                // archive profiles
                var archiveProfileList = this.Services.Get<IOfficeIntegrationService>().GetOiProfilesArchive(selectedOiApplication);
                this.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveList"] = archiveProfileList;
                foreach (var entry in Services.Get<IOfficeIntegrationService>().ValidateProfiles(archiveProfileList.Cast<OiProfileBase>().ToList()))
	            {
	                invalidProfileList.Add(entry.Key, entry.Value);
	            }
            }

            // add profiles
            var profileAddList = this.Services.Get<IOfficeIntegrationService>().GetOiProfilesAdd(selectedOiApplication);
			// The add list is loaded for every application, Outlook included, and the delete
			// handlers later search it for references to archive, mail-archive and query profiles.
			this.State["PeldeRel.Configuration.OfficeIntegrationProfileAddList"] = profileAddList;
            foreach (var entry in Services.Get<IOfficeIntegrationService>().ValidateProfiles(profileAddList.Cast<OiProfileBase>().ToList()))
            {
                invalidProfileList.Add(entry.Key, entry.Value);
            }

            // insert profiles
            var profileInsertList = this.Services.Get<IOfficeIntegrationService>().GetOiProfilesInsert(selectedOiApplication);
			// The insert list is stored like the others; no other profile kind refers to insert
			// profiles in this class.
			this.State["PeldeRel.Configuration.OfficeIntegrationProfileInsertList"] = profileInsertList;
		    foreach (var entry in Services.Get<IOfficeIntegrationService>().ValidateProfiles(profileInsertList.Cast<OiProfileBase>().ToList()))
		    {
		        invalidProfileList.Add(entry.Key, entry.Value);
		    }

		    // query profiles
			var profileQueryList = this.Services.Get<IOfficeIntegrationService>().GetOiProfilesQuery(selectedOiApplication);
			// The query list is the last kind loaded, so its validation results are added after
			// all others.
			this.State["PeldeRel.Configuration.OfficeIntegrationProfileQueryList"] = profileQueryList;
			foreach (var entry in Services.Get<IOfficeIntegrationService>().ValidateProfiles(profileQueryList.Cast<OiProfileBase>().ToList()))
			{
				invalidProfileList.Add(entry.Key, entry.Value);
			}

			// The merged dictionary replaces any earlier one, so after a reset it reflects only
			// the reloaded lists.
			this.State["PeldeRel.InvalidProfileList"] = invalidProfileList;
		}

		/// <summary>
		/// Called by the parent when <see cref="Activate"/> is called.
		/// </summary>
		/// <remarks>
		/// Override this method to perform work when this <see cref="WorkItem"/> is activated. This method is "virtual" so derived
		/// classes can provide additional functionality when this event occurs.
		/// </remarks>
		protected override void OnActivated()
		{
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "OnActivated", "PeldeRel.Configuration", this))
			{
				base.OnActivated();

				// Without a workspace the view is not shown, but the activation event is still
				// published.
				if (this.deckWorkspace != null)
				{
					this.deckWorkspace.Show(this.smartPart);
				}

				// publish Activated event
				var activateActionContextEvent = this.ActivateActionContext;
				// The handler was copied to a local before this null check, so a subscriber
				// removed in between cannot turn the invocation into a null call.
				if (activateActionContextEvent != null)
				{
					activateActionContextEvent(this, new ActionContextEventArgs(this.actionContext, true, true));
				}
			}
		}

		/// <summary>
		/// Called by the parent when <see cref="Deactivate"/> is called.
		/// </summary>
		/// <remarks>
		/// Override this method to perform work when this <see cref="WorkItem"/> is deactivated. This method is "virtual" so derived
		/// classes can provide additional functionality when this event occurs.
		/// </remarks>
		protected override void OnDeactivated()
		{
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
			{
				base.OnDeactivated();

				// publish Deactivated event
				var deactivateActionContextEvent = this.DeactivateActionContext;
				// Deactivation publishes the same action context object as activation, so
				// listeners can match the pair.
				if (deactivateActionContextEvent != null)
				{
					deactivateActionContextEvent(this, new ActionContextEventArgs(this.actionContext, true, true));
				}
			}
		}

		/// <summary>
		/// Called by a child to request termination of this <see cref="WorkItem"/>.
		/// </summary>
		/// <param name="args">Actual state about termination.</param>
		protected override void OnTerminating(CancelEventArgs args)
		{
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "OnTerminating", "PeldeRel.Configuration", this))
			{
				// The base handler runs first, and the remove event is then published without
				// looking at args.Cancel.
				base.OnTerminating(args);

				// publish Termination event
				var actionContextEvent = this.RemoveActionContext;
				if (actionContextEvent != null)
				{
					actionContextEvent(this, new ActionContextEventArgs(this.actionContext, true, true));
				}
			}
		}

		/// <summary>
		/// Returns a unique instance of the for this application selected <see cref="OiApplication"/>.
		/// </summary>
		/// <returns>The unique instance of the for this application selected <see cref="OiApplication"/>.</returns>
		private OiApplication GetSelectedOiApplication()
		{
			// Maps the injected name to an OiApplication by comparing it with each enum value's
			// ToString. On a match it also writes that name to the selected-application State key.
			// The comparison is ordinal and case-sensitive, so "excel" matches nothing;
			// default(OiApplication) is then returned and the State key keeps its earlier value.
			// Example: "PowerPoint" returns OiApplication.PowerPoint and stores "PowerPoint".
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "GetSelectedOiApplication", "PeldeRel.Configuration", this))
			{
				OiApplication selectedOiApplication = default(OiApplication);
				if (this.oiApplication == OiApplication.Word.ToString())
				{
					selectedOiApplication = OiApplication.Word;
					this.State["PeldeRel.Configuration.OiApplicationSelected"] = OiApplication.Word.ToString();
				}
				else if (this.oiApplication == OiApplication.Excel.ToString())
				{
					selectedOiApplication = OiApplication.Excel;
					this.State["PeldeRel.Configuration.OiApplicationSelected"] = OiApplication.Excel.ToString();
				}
				else if (this.oiApplication == OiApplication.PowerPoint.ToString())
				{
					selectedOiApplication = OiApplication.PowerPoint;
					this.State["PeldeRel.Configuration.OiApplicationSelected"] = OiApplication.PowerPoint.ToString();
				}
				else if (this.oiApplication == OiApplication.Outlook.ToString())
				{
					selectedOiApplication = OiApplication.Outlook;
					this.State["PeldeRel.Configuration.OiApplicationSelected"] = OiApplication.Outlook.ToString();
				}
				// Every caller of this method triggers the State write again, so the stored name
				// always follows the injected field.
				return selectedOiApplication;
			}
		}

		/// <summary>
		/// Returns the <see cref="string"/> for the application and for the section key.
		/// </summary>
		/// <param name="profileKind">
		/// The <see cref="string"/> for the profile kind.
		/// </param>
		/// <returns></returns>
		private string GetSectionKey(string profileKind)
		{
			// Builds the configuration section key from the application name stored in State, not
			// from the field. It therefore returns the empty string until GetSelectedOiApplication
			// has matched a name. Example: with "Excel" stored and profileKind "Add", the result
			// is "MsOffice.Excel.Add". Callers treat an empty result as nothing to do.
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "GetSectionKey", "PeldeRel.Configuration", this, profileKind))
			{
				string sectionKey = string.Empty;
				// The as cast yields null when the key is missing or holds another type; null
				// equals none of the names, so the empty key is returned.
				var oiApplication = this.State["PeldeRel.Configuration.OiApplicationSelected"] as string;

				if (oiApplication == OiApplication.Word.ToString())
				{
					sectionKey = "MsOffice.Word." + profileKind;
				}
				else if (oiApplication == OiApplication.Excel.ToString())
				{
					sectionKey = "MsOffice.Excel." + profileKind;
				}
				else if (oiApplication == OiApplication.PowerPoint.ToString())
				{
					sectionKey = "MsOffice.PowerPoint." + profileKind;
				}
				else if (oiApplication == OiApplication.Outlook.ToString())
				{
					sectionKey = "MsOffice.Outlook." + profileKind;
				}

				return sectionKey;
			}
		}

		#endregion

		#region UI Events

		/// <summary>
		/// Is called if the new button add was pressed.
		/// </summary>
		public void NewProfileNameAdd()
		{
			// Opens the new-profile dialog for an add profile of the current application; after it
			// closes, the added marker is set.
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "NewProfileNameAdd", "PeldeRel.Configuration", this))
			{
				var sectionKey = this.GetSectionKey("Add");
				// An empty key means no application was matched; then no dialog opens and no
				// marker is written.
				if (!string.IsNullOrEmpty(sectionKey))
				{
					// register the oi application kind
					var selectedOiApplication = GetSelectedOiApplication();
					// The application name and the section key are registered as named string
					// dependencies before AddNew, so the child work item can resolve them while it
					// is built.
					var appOiDependency = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.OfficeIntegrationApplicationLocatorKey", selectedOiApplication.ToString());

					// register the sections key to call the profil name dialog
					var sectionKeyDependency = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.OfficeIntegrationSectionKey", sectionKey);

					// run the work item
					var officeIntegrationStandardNewProfileWorkItem = this.WorkItems.AddNew<OfficeIntegrationStandardNewProfileWorkItem>(@"PeldeRel.Configuration.Workflow.OfficeIntegrationStandardNewProfileWorkItem");
					// Run starts the dialog work item. The two registrations are removed only
					// after it returns, so they stay resolvable during Run and later children
					// created here do not pick them up.
					officeIntegrationStandardNewProfileWorkItem.Run();

					// unregister the parameters
					this.Items.UnregisterDependency(appOiDependency);
					this.Items.UnregisterDependency(sectionKeyDependency);

					// The marker is written whether or not the dialog actually created a profile.
					this.State["PeldeRel.Configuration.OiProfileAdded"] = "Fire";
				}
			}
		}
		
		/// <summary>
		/// Is called if the new button archive was pressed.
		/// </summary>
		public void NewProfileNameArchive()
		{
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "NewProfileNameArchive", "PeldeRel.Configuration", this))
			{
				// Same flow as NewProfileNameAdd with the "Archive" kind; for Word the key is
				// "MsOffice.Word.Archive".
				var sectionKey = this.GetSectionKey("Archive");
				if (!string.IsNullOrEmpty(sectionKey))
				{
                    // register the oi application kind
					var selectedOiApplication = GetSelectedOiApplication();
					var appOiDependency = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.OfficeIntegrationApplicationLocatorKey", selectedOiApplication.ToString());

					// register the sections key to call the profil name dialog
					var sectionKeyDependency = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.OfficeIntegrationSectionKey", sectionKey);

					// run the work item
					var officeIntegrationStandardNewProfileWorkItem = this.WorkItems.AddNew<OfficeIntegrationStandardNewProfileWorkItem>(@"PeldeRel.Configuration.Workflow.OfficeIntegrationStandardNewProfileWorkItem");
					officeIntegrationStandardNewProfileWorkItem.Run();

					// unregister the parameters
					this.Items.UnregisterDependency(appOiDependency);
					this.Items.UnregisterDependency(sectionKeyDependency);

					// The same added marker as for add profiles is used, so observers cannot tell
					// from it which kind was created.
					this.State["PeldeRel.Configuration.OiProfileAdded"] = "Fire";
				}
			}
		}

        /// <summary>
        /// Is called if the new button archive mail was pressed.
        /// </summary>
        public void NewProfileNameArchiveMail()
        {
            using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "NewProfileNameArchiveMail", "PeldeRel.Configuration", this))
            {
                // Uses the "Archive" kind as well, so for Outlook the registered section key is
                // "MsOffice.Outlook.Archive".
                var sectionKey = this.GetSectionKey("Archive");
                if (!string.IsNullOrEmpty(sectionKey))
                {
                    // register the oi application kind
                    var selectedOiApplication = GetSelectedOiApplication();
                    var appOiDependency = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.OfficeIntegrationApplicationLocatorKey", selectedOiApplication.ToString());

                    // register the sections key to call the profil name dialog
                    var sectionKeyDependency = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.OfficeIntegrationSectionKey", sectionKey);

                    // run the work item
                    var officeIntegrationStandardNewProfileWorkItem = this.WorkItems.AddNew<OfficeIntegrationStandardNewProfileWorkItem>(@"PeldeRel.Configuration.Workflow.OfficeIntegrationStandardNewProfileWorkItem");
                    officeIntegrationStandardNewProfileWorkItem.Run();

                    // unregister the parameters
                    this.Items.UnregisterDependency(appOiDependency);
                    this.Items.UnregisterDependency(sectionKeyDependency);

                    this.State["PeldeRel.Configuration.OiProfileAdded"] = "Fire";
                }
            }
        }
						
		/// <summary>
		/// Is called if the new button insert was pressed.
		/// </summary>
		public void NewProfileNameInsert()
		{
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "NewProfileNameInsert", "PeldeRel.Configuration", this))
			{
				var sectionKey = this.GetSectionKey("Insert");
				if (!string.IsNullOrEmpty(sectionKey))
				{
					// Unlike the add and archive handlers, only the section key is registered; no
					// application-name dependency is set for this dialog.
					var sectionKeyDependency = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.OfficeIntegrationSectionKey", sectionKey);
					var officeIntegrationStandardNewProfileWorkItem = this.WorkItems.AddNew<OfficeIntegrationStandardNewProfileWorkItem>(@"PeldeRel.Configuration.Workflow.OfficeIntegrationStandardNewProfileWorkItem");
					officeIntegrationStandardNewProfileWorkItem.Run();
					this.Items.UnregisterDependency(sectionKeyDependency);

					// Written after the registration is removed, and only when a section key was
					// found.
					this.State["PeldeRel.Configuration.OiProfileAdded"] = "Fire";
				}
			}
		}

		/// <summary>
		/// Is called if the new button query was pressed.
		/// </summary>
		public void NewProfileNameQuery()
		{
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "NewProfileNameQuery", "PeldeRel.Configuration", this))
			{
				using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "NewProfileNameQuery", "PeldeRel.Configuration", this))
				{
					// Same flow as NewProfileNameInsert with the "Query" kind; for PowerPoint the
					// key is "MsOffice.PowerPoint.Query".
					var sectionKey = this.GetSectionKey("Query");
					if (!string.IsNullOrEmpty(sectionKey))
					{
						var sectionKeyDependency = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.OfficeIntegrationSectionKey", sectionKey);
						var officeIntegrationStandardNewProfileWorkItem = this.WorkItems.AddNew<OfficeIntegrationStandardNewProfileWorkItem>(@"PeldeRel.Configuration.Workflow.OfficeIntegrationStandardNewProfileWorkItem");
						officeIntegrationStandardNewProfileWorkItem.Run();
						this.Items.UnregisterDependency(sectionKeyDependency);

						this.State["PeldeRel.Configuration.OiProfileAdded"] = "Fire";
					}
				}
			}
		}

		/// <summary>
		/// Is called if the delete button for the add profiles was pressed.
		/// </summary>
		public void DeleteProfileAdd()
		{
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "DeleteProfileAdd", "PeldeRel.Configuration", this))
			{
				// Nothing is removed when no add profile is selected or the list is missing; the
				// removal marker is still written at the end.
				var selectedProfile = this.State["PeldeRel.Configuration.OiProfileAddSelectedItem"] as OiProfileAdd;
				if (selectedProfile != null)
				{
					var profileAddList = this.State["PeldeRel.Configuration.OfficeIntegrationProfileAddList"] as List<OiProfileAdd>;
					if (profileAddList != null)
					{
						// The last remaining profile cannot be deleted. With one entry, message
						// DMS90052 is shown and the method returns before the marker is written.
						// Example: three profiles with one selected leave two.
						if (profileAddList.Count == 1)
						{
							this.Services.Get<IMessageManager>().Show(this, @"DMS90052");
							return;
						}
						else
						{
							// Remove matches by the profile's equality and returns false when it
							// finds nothing. The same list instance is stored back, so the
							// deletion exists only in memory until SaveSettings writes it.
							if (profileAddList.Remove(selectedProfile))
							{
								this.State["PeldeRel.Configuration.OfficeIntegrationProfileAddList"] = profileAddList;
							}
						}
					}
				}
				// Reached after a successful removal, a failed Remove, or a missing selection or
				// list, but not after either message.
				this.State["PeldeRel.Configuration.OiProfileRemove"] = "Fire";
			}
		}

		/// <summary>
		/// Is called if the delete button for the archive profiles was pressed.
		/// </summary>
		public void DeleteProfileArchive()
		{
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "DeleteProfileArchive", "PeldeRel.Configuration", this))
			{
				// An archive profile that an add profile still refers to cannot be deleted.
				var selectedProfile = this.State["PeldeRel.Configuration.OiProfileArchiveSelectedItem"] as OiProfileArchive;
				if (selectedProfile != null)
				{
					var profileAddList = this.State["PeldeRel.Configuration.OfficeIntegrationProfileAddList"] as List<OiProfileAdd>;
					if (profileAddList != null)
					{
						// Each add profile's ArchiveProfile name is compared with the selected
						// name. The first match shows DMS90051 with that add profile's name and
						// returns, before the last-profile check is reached.
						foreach (var oiAddProfile in profileAddList)
						{
							if (oiAddProfile.ArchiveProfile.Name == selectedProfile.Name)
							{
								this.Services.Get<IMessageManager>().Show(this, @"DMS90051", oiAddProfile.Name);
								return;
							}
						}
					}
					var profileArchiveList = this.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveList"] as List<OiProfileArchive>;
					if (profileArchiveList != null)
					{
						// The last-profile rule applies only after no add profile refers to the
						// selection.
						if (profileArchiveList.Count == 1)
						{
							this.Services.Get<IMessageManager>().Show(this, @"DMS90052");
							return;
						}
						else
						{
							if (profileArchiveList.Remove(selectedProfile))
							{
								this.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveList"] = profileArchiveList;
							}
						}
					}
				}
				this.State["PeldeRel.Configuration.OiProfileRemove"] = "Fire";
			}
		}

        /// <summary>
        /// Is called if the delete button for the archive mail profiles was pressed.
        /// </summary>
        public void DeleteProfileArchiveMail()
        {
            using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "DeleteProfileArchiveMail", "PeldeRel.Configuration", this))
            {
                // Same rules as archive deletion, but the reference check reads each add profile's
                // ArchiveMailProfile name and the mail-archive list is edited.
                var selectedProfile = this.State["PeldeRel.Configuration.OiProfileArchiveMailSelectedItem"] as OiProfileArchiveMail;
                if (selectedProfile != null)
                {
                    var profileAddList = this.State["PeldeRel.Configuration.OfficeIntegrationProfileAddList"] as List<OiProfileAdd>;
                    if (profileAddList != null)
                    {
                        foreach (var oiAddProfile in profileAddList)
                        {
                            if (oiAddProfile.ArchiveMailProfile.Name == selectedProfile.Name)
                            {
                                this.Services.Get<IMessageManager>().Show(this, @"DMS90051", oiAddProfile.Name);
                                return;
                            }
                        }
                    }
                    var profileArchiveMailList = this.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList"] as List<OiProfileArchiveMail>;
                    if (profileArchiveMailList != null)
                    {
                        if (profileArchiveMailList.Count == 1)
                        {
                            this.Services.Get<IMessageManager>().Show(this, @"DMS90052");
                            return;
                        }
                        else
                        {
                            if (profileArchiveMailList.Remove(selectedProfile))
                            {
                                this.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList"] = profileArchiveMailList;
                            }
                        }
                    }
                }
                this.State["PeldeRel.Configuration.OiProfileRemove"] = "Fire";
            }
        }

        /// <summary>
		/// Is called if the delete button for the insert profiles was pressed.
		/// </summary>
		public void DeleteProfileInsert()
		{
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "DeleteProfileInsert", "PeldeRel.Configuration", this))
			{
				// Insert profiles are not checked against add profiles; only the last-profile rule
				// applies.
				var selectedProfile = this.State["PeldeRel.Configuration.OiProfileInsertSelectedItem"] as OiProfileInsert;
				if (selectedProfile != null)
				{
					var profileInsertList = this.State["PeldeRel.Configuration.OfficeIntegrationProfileInsertList"] as List<OiProfileInsert>;
					if (profileInsertList != null)
					{
						if (profileInsertList.Count == 1)
						{
							this.Services.Get<IMessageManager>().Show(this, @"DMS90052");
							return;
						}
						else
						{
							if (profileInsertList.Remove(selectedProfile))
							{
								this.State["PeldeRel.Configuration.OfficeIntegrationProfileInsertList"] = profileInsertList;
							}
						}
					}
				}
				this.State["PeldeRel.Configuration.OiProfileRemove"] = "Fire";
			}
		}

		/// <summary>
		/// Is called if the delete button for the query profiles was pressed.
		/// </summary>
		public void DeleteProfileQuery()
		{
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "DeleteProfileQuery", "PeldeRel.Configuration", this))
			{
				// Query profiles that an add profile refers to through its QueryProfile name are
				// protected and reported with DMS90053 instead of DMS90051.
				var selectedProfile = this.State["PeldeRel.Configuration.OiProfileQuerySelectedItem"] as OiProfileQuery;
				if (selectedProfile != null)
				{
					var profileAddList = this.State["PeldeRel.Configuration.OfficeIntegrationProfileAddList"] as List<OiProfileAdd>;
					if (profileAddList != null)
					{
						foreach (var oiAddProfile in profileAddList)
						{
							if (oiAddProfile.QueryProfile.Name == selectedProfile.Name)
							{
								this.Services.Get<IMessageManager>().Show(this, @"DMS90053", oiAddProfile.Name);
								return;
							}
						}
					}
					var profileQueryList = this.State["PeldeRel.Configuration.OfficeIntegrationProfileQueryList"] as List<OiProfileQuery>;
					if (profileQueryList != null)
					{
						if (profileQueryList.Count == 1)
						{
							this.Services.Get<IMessageManager>().Show(this, @"DMS90052");
							return;
						}
						else
						{
							if (profileQueryList.Remove(selectedProfile))
							{
								this.State["PeldeRel.Configuration.OfficeIntegrationProfileQueryList"] = profileQueryList;
							}
						}
					}
				}
				this.State["PeldeRel.Configuration.OiProfileRemove"] = "Fire";
			}
		}

		/// <summary>
		/// Is called if the new button user access archive was pressed.
		/// </summary>
		public void OpenArchiveUserAccess()
		{
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "OpenArchiveUserAccess", "PeldeRel.Configuration", this))
			{
				// Which selection is read depends on the application: Outlook uses the
				// mail-archive selection, the others the archive selection. Without a selection
				// nothing opens.
				var oiApplication = GetSelectedOiApplication();
                if (oiApplication == OiApplication.Outlook)
                {
                    var selectedProfile = this.State["PeldeRel.Configuration.OiProfileArchiveMailSelectedItem"] as OiProfileArchiveMail;
                    if (selectedProfile != null)
                    {
                        this.OpenUserAccess(selectedProfile);
                    }
                }
                else
                {
                    var selectedProfile = this.State["PeldeRel.Configuration.OiProfileArchiveSelectedItem"] as OiProfileArchive;
                    if (selectedProfile != null)
                    {
                        this.OpenUserAccess(selectedProfile);
                    }
                }
			}
		}

		/// <summary>
		/// Is called if the new button user access add was pressed.
		/// </summary>
		public void OpenAddUserAccess()
		{
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "OpenAddUserAccess", "PeldeRel.Configuration", this))
			{
				// The add, insert and query variants all read their kind's selected-item key and
				// hand a non-null profile to OpenUserAccess.
				var selectedProfile = this.State["PeldeRel.Configuration.OiProfileAddSelectedItem"] as OiProfileAdd;
				if (selectedProfile != null)
				{
					this.OpenUserAccess(selectedProfile);
				}
			}
		}
				
		/// <summary>
		/// Is called if the new button user access insert was pressed.
		/// </summary>
		public void OpenInsertUserAccess()
		{
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "OpenInsertUserAccess", "PeldeRel.Configuration", this))
			{
				var selectedProfile = this.State["PeldeRel.Configuration.OiProfileInsertSelectedItem"] as OiProfileInsert;
				if (selectedProfile != null)
				{
					this.OpenUserAccess(selectedProfile);
				}
			}
		}

		/// <summary>
		/// Is called if the new button user access query was pressed.
		/// </summary>
		public void OpenQueryUserAccess()
		{
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "OpenQueryUserAccess", "PeldeRel.Configuration", this))
			{
				var selectedProfile = this.State["PeldeRel.Configuration.OiProfileQuerySelectedItem"] as OiProfileQuery;
				if (selectedProfile != null)
				{
					this.OpenUserAccess(selectedProfile);
				}
			}
		}

		/// <summary>
		/// Open the view in the presentation to enter the different user rights
		/// for the given profile.
		/// </summary>
		/// <param name="profile">
		/// The profile as <see cref="OiProfileBase"/> to open the right for.
		/// </param>
		private void OpenUserAccess(OiProfileBase profile)
		{
			// Registers the profile as an OiProfileBase dependency, runs the access work item and
			// removes the registration once Run returns. The child is added without a name, unlike
			// the new-profile and field-mapping children. A null profile is ignored.
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "OpenUserAccess", "PeldeRel.Configuration", this))
			{
				if (profile != null)
				{
					var profileDependency = this.Items.RegisterDependency(typeof(OiProfileBase), "DependencyResolutionLocatorKey.OfficeIntegrationAccessProfile", profile);
					var officeIntegrationStandardAccessWorkItem = this.WorkItems.AddNew<OfficeIntegrationAccessWorkItem>();
					officeIntegrationStandardAccessWorkItem.Run();
					this.Items.UnregisterDependency(profileDependency);
				}
			}
		}
		
		/// <summary>
		/// Is called if the reset button was pressed.
		/// </summary>
		public void ResetStandard()
		{
			// Resets the Office-integration settings only after the user confirms DMS90056 and a
			// backup copy of an ini file has been written; otherwise nothing is changed.
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "ResetStandard", "PeldeRel.Configuration", this))
			{
				var result = this.Services.Get<IMessageManager>().Show<MessageResult>(this, @"DMS90056");
				// Any answer other than Yes ends the method without changes.
				if (result == MessageResult.Yes)
				{
					// the source path of the program ini
					var environmentComponentHandbook = this.Services.Get<IEnvironmentManager>().GetComponent("K0000153");
					string pathSource = string.Empty;
					// If the first component is missing or not installed, the variable is replaced
					// by the second component, so the install check further down tests whichever
					// component was chosen.
					if (environmentComponentHandbook != null && environmentComponentHandbook.IsSuccessfullyInstalled())
					{
						if (!string.IsNullOrEmpty(environmentComponentHandbook.ActiveDataPathData))
						{
							// A trailing backslash is appended. An empty data path leaves
							// pathSource empty, which later skips both the backup and the reset.
							pathSource = environmentComponentHandbook.ActiveDataPathData + "\\";
						}
					}
					else
					{
						environmentComponentHandbook = this.Services.Get<IEnvironmentManager>().GetComponent("K0005161");
						if (environmentComponentHandbook != null)
						{
							if (!string.IsNullOrEmpty(environmentComponentHandbook.ActiveDataPathData))
							{
								pathSource = environmentComponentHandbook.ActiveDataPathData + "\\";
							}
						}
					}

					// save the current settings from the program ini and the office integration ini
					var resetSettings = false;
					// The backup needs an installed component and a non-empty source path. If
					// either check fails, resetSettings stays false and the method ends without
					// any message.
					if (environmentComponentHandbook != null && environmentComponentHandbook.IsSuccessfullyInstalled() &&
						!string.IsNullOrEmpty(pathSource))
					{
						var now = DateTime.Now;
						// The component version plus the time to the second names the backup
						// folder. Month, day, hour, minute and second are padded to two digits:
						// month 3 and hour 9 become "03" and "09". Two resets within the same
						// second produce the same folder name.
						var timeString = string.Format(@"{0}_{1}_{2:D2}_{3:D2}_{4:D2}_{5:D2}_{6:D2}",
							environmentComponentHandbook.CompVersion, now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);

						var pathTarget = pathSource + "\\OI_Sicherung_V_" + timeString;
						var pathSourceProgramm = string.Empty;
                        // Which ini file is backed up depends on whether this third component is
                        // installed: a Program.ini under the common application-data folder, or a
                        // Sys1.ini under the user's application-data folder.
                        var environmentComponentProgram = Services.Get<IEnvironmentManager>().GetComponent("K0000128");
                        if (environmentComponentProgram != null && environmentComponentProgram.IsSuccessfullyInstalled())
                        {
                            pathSourceProgramm = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PELDEREL\\Program.ini";
                        }
                        else
                        {
                            pathSourceProgramm = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\PELDEREL\\INIS\\Sys1.ini";
                        }
						var iniPath = pathTarget + "\\Ini";
						var dicIniPath = new System.IO.DirectoryInfo(iniPath);
						// Create makes the Ini folder and any missing parent folders, and does
						// nothing if the folder already exists.
						dicIniPath.Create();
						// File.Copy without overwrite throws if the target file exists or the
						// source is missing. Either exception leaves the method before
						// ResetSettings is called, so no reset happens without a backup.
						System.IO.File.Copy(pathSourceProgramm, iniPath + "\\Program.ini");
						// Only a completed copy sets the flag that allows the reset.
						resetSettings = true;
					}

					if (resetSettings)
					{
						// ResetSettings reports success as a bool. On false, only a message box is
						// shown and the in-memory lists are kept unchanged.
						if (this.Services.Get<IOfficeIntegrationService>().ResetSettings())
						{
							// reload data
							var selectedOiApplication = GetSelectedOiApplication();
							// After a successful reset, the sibling work items for the other three
							// applications are looked up in the parent by this type name plus the
							// application name and terminated, which discards their loaded lists.
							// Example: with Excel selected, the Word, PowerPoint and Outlook items
							// end. This item is kept and reloads instead.
							if (selectedOiApplication != OiApplication.Word)
							{
								var officeIntegrationStandardWorkItem = this.Parent.WorkItems.Get(@"PeldeRel.Configuration.Workflow.OfficeIntegrationStandardWorkItem" + OiApplication.Word);
								if (officeIntegrationStandardWorkItem != null)
								{
									officeIntegrationStandardWorkItem.Terminate();
								}
							}
							if (selectedOiApplication != OiApplication.Excel)
							{
								var officeIntegrationStandardWorkItem = this.Parent.WorkItems.Get(@"PeldeRel.Configuration.Workflow.OfficeIntegrationStandardWorkItem" + OiApplication.Excel);
								if (officeIntegrationStandardWorkItem != null)
								{
									officeIntegrationStandardWorkItem.Terminate();
								}
							}
							if (selectedOiApplication != OiApplication.PowerPoint)
							{
								var officeIntegrationStandardWorkItem = this.Parent.WorkItems.Get(@"PeldeRel.Configuration.Workflow.OfficeIntegrationStandardWorkItem" + OiApplication.PowerPoint);
								if (officeIntegrationStandardWorkItem != null)
								{
									officeIntegrationStandardWorkItem.Terminate();
								}
							}
							if (selectedOiApplication != OiApplication.Outlook)
							{
								var officeIntegrationStandardWorkItem = this.Parent.WorkItems.Get(@"PeldeRel.Configuration.Workflow.OfficeIntegrationStandardWorkItem" + OiApplication.Outlook);
								if (officeIntegrationStandardWorkItem != null)
								{
									officeIntegrationStandardWorkItem.Terminate();
								}
							}

							// GetData replaces all lists and the invalid-profile dictionary with
							// the reset values before the reset marker is written.
							this.GetData();

							this.State["PeldeRel.Configuration.OiProfileReset"] = "Fire";
						}
						else
						{
							// something went wrong
							MessageBox.Show(@"Die Einstellungen konnten nicht zurückgesetzt werden!");
						}
					}
				}
			}
		}

		/// <summary>
		/// Is called if the field mapping button was pressed.
		/// </summary>
		public void OpenFieldMapping()
		{
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "OpenFieldMapping", "PeldeRel.Configuration", this))
			{
				// Opens field mapping for the archive-type profile the application uses:
				// mail-archive for Outlook, archive for the others. The profile and the
				// application name go in as two dependencies that exist only while the child runs.
				var oiApplication = GetSelectedOiApplication();
                if (oiApplication == OiApplication.Outlook)
                {
                    var selectedProfile = this.State["PeldeRel.Configuration.OiProfileArchiveMailSelectedItem"] as OiProfileArchiveMail;
                    if (selectedProfile != null)
                    {
                        // The profile is registered under the base type OiProfileBase, so the same
                        // key serves both the mail-archive and the archive branch.
                        var oiProfileDependency = this.Items.RegisterDependency(typeof(OiProfileBase), "DependencyResolutionLocatorKey.OfficeIntegrationFieldMappingProfile", selectedProfile);
                        var oiApplicationDependency = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.OfficeIntegrationFieldMappingApplication", oiApplication.ToString());

                        var officeIntegrationStandardFieldAssignmentWorkItem = this.WorkItems.AddNew<OfficeIntegrationFieldAssignmentWorkItem>(@"PeldeRel.Configuration.Workflow.OfficeIntegrationFieldAssignmentWorkItem");
                        officeIntegrationStandardFieldAssignmentWorkItem.Run();

                        this.Items.UnregisterDependency(oiProfileDependency);
                        this.Items.UnregisterDependency(oiApplicationDependency);
                    }
                }
                else
                {
                    var selectedProfile = this.State["PeldeRel.Configuration.OiProfileArchiveSelectedItem"] as OiProfileArchive;
                    if (selectedProfile != null)
                    {
                        var oiProfileDependency = this.Items.RegisterDependency(typeof(OiProfileBase), "DependencyResolutionLocatorKey.OfficeIntegrationFieldMappingProfile", selectedProfile);
                        var oiApplicationDependency = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.OfficeIntegrationFieldMappingApplication", oiApplication.ToString());

                        var officeIntegrationStandardFieldAssignmentWorkItem = this.WorkItems.AddNew<OfficeIntegrationFieldAssignmentWorkItem>(@"PeldeRel.Configuration.Workflow.OfficeIntegrationFieldAssignmentWorkItem");
                        officeIntegrationStandardFieldAssignmentWorkItem.Run();

                        this.Items.UnregisterDependency(oiProfileDependency);
                        this.Items.UnregisterDependency(oiApplicationDependency);
                    }
                }
			}
		}

		/// <summary>
		/// Creates a copy of the actual selected profile archive.
		/// </summary>
		public void CopyProfileArchive()
		{
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "CopyProfileArchive", "PeldeRel.Configuration", this))
			{
				// The selected archive profile is passed as the copy source to the same
				// new-profile work item the New handlers use, together with the application name.
				// No section key is registered here, unlike the New handlers.
				var copyOfSelectedOiProfile = this.State["PeldeRel.Configuration.OiProfileArchiveSelectedItem"] as OiProfileArchive;
				var oiApplication = GetSelectedOiApplication();
				
				var copyOfOiProfileLocatorKey = this.Items.RegisterDependency(typeof(OiProfileBase), "DependencyResolutionLocatorKey.OfficeIntegrationCopyOfOiProfile", copyOfSelectedOiProfile);
				var appOiLocatorKey = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.OfficeIntegrationApplicationLocatorKey", oiApplication.ToString());

				var officeIntegrationStandardNewProfileWorkItem = this.WorkItems.AddNew<OfficeIntegrationStandardNewProfileWorkItem>(@"PeldeRel.Configuration.Workflow.OfficeIntegrationStandardNewProfileWorkItem");
				officeIntegrationStandardNewProfileWorkItem.Run();

				this.Items.UnregisterDependency(copyOfOiProfileLocatorKey);
				this.Items.UnregisterDependency(appOiLocatorKey);

				// The added marker is written unconditionally, as in the New handlers.
				this.State["PeldeRel.Configuration.OiProfileAdded"] = "Fire";
			}
		}

        /// <summary>
		/// Creates a copy of the actual selected profile archive mail.
		/// </summary>
		public void CopyProfileArchiveMail()
        {
            using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "CopyProfileArchiveMail", "PeldeRel.Configuration", this))
            {
                // Same as CopyProfileArchive, but the copy source is the selected mail-archive
                // profile.
                var copyOfSelectedOiProfile = this.State["PeldeRel.Configuration.OiProfileArchiveMailSelectedItem"] as OiProfileArchiveMail;
                var oiApplication = GetSelectedOiApplication();

                var copyOfOiProfileLocatorKey = this.Items.RegisterDependency(typeof(OiProfileBase), "DependencyResolutionLocatorKey.OfficeIntegrationCopyOfOiProfile", copyOfSelectedOiProfile);
                var appOiLocatorKey = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.OfficeIntegrationApplicationLocatorKey", oiApplication.ToString());

                var officeIntegrationStandardNewProfileWorkItem = this.WorkItems.AddNew<OfficeIntegrationStandardNewProfileWorkItem>(@"PeldeRel.Configuration.Workflow.OfficeIntegrationStandardNewProfileWorkItem");
                officeIntegrationStandardNewProfileWorkItem.Run();

                this.Items.UnregisterDependency(copyOfOiProfileLocatorKey);
                this.Items.UnregisterDependency(appOiLocatorKey);

                this.State["PeldeRel.Configuration.OiProfileAdded"] = "Fire";
            }
        }

		/// <summary>
		/// Save all settings.
		/// </summary>
		/// <returns>
		/// The <see cref="Boolean"/> value if the save was successful true or false otherwise.
		/// </returns>
		public bool SaveSettings()
		{
			// Validates all five lists first and writes nothing unless every one passes. A false
			// return means the merged failures are now in State for the view to show. Lists absent
			// from State are skipped when writing, so only the archive-type list that GetData
			// loaded for the current application is normally written.
			using (DmsRecorder.RecordScope(Reasons.Processing, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "SaveSettings", "PeldeRel.Configuration", this))
			{
				var profileArchiveList = this.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveList"] as List<OiProfileArchive>;
                var profileArchiveMailList = this.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList"] as List<OiProfileArchiveMail>;
                var profileAddList = this.State["PeldeRel.Configuration.OfficeIntegrationProfileAddList"] as List<OiProfileAdd>;
				var profileInsertList = this.State["PeldeRel.Configuration.OfficeIntegrationProfileInsertList"] as List<OiProfileInsert>;
				var profileQueryList = this.State["PeldeRel.Configuration.OfficeIntegrationProfileQueryList"] as List<OiProfileQuery>;

                // A list missing from State is passed to ValidateProfiles as null rather than
                // being skipped.
                var invalidProfileList = this.Services.Get<IOfficeIntegrationService>().ValidateProfiles(profileArchiveList != null ? profileArchiveList.Cast<OiProfileBase>().ToList() : null);
                var invalidMailProfileList = this.Services.Get<IOfficeIntegrationService>().ValidateProfiles(profileArchiveMailList != null ? profileArchiveMailList.Cast<OiProfileBase>().ToList() : null);
                var invalidAddProfileList = this.Services.Get<IOfficeIntegrationService>().ValidateProfiles(profileAddList != null ? profileAddList.Cast<OiProfileBase>().ToList() : null);
				var invalidInsertProfileList = this.Services.Get<IOfficeIntegrationService>().ValidateProfiles(profileInsertList != null ? profileInsertList.Cast<OiProfileBase>().ToList() : null);
				var invalidQueryProfileList = this.Services.Get<IOfficeIntegrationService>().ValidateProfiles(profileQueryList != null ? profileQueryList.Cast<OiProfileBase>().ToList() : null);

				// merge all invalide profile list to one by hand
			    var invalidProfiles = invalidProfileList.ToDictionary(pair => pair.Key, pair => pair.Value);
                // ToDictionary copied the archive results into a new dictionary. Each Add below
                // throws on a key already present, so the same key reported for two kinds ends the
                // save with an exception.
                foreach (var entry in invalidMailProfileList)
                {
                    invalidProfiles.Add(entry.Key, entry.Value);
                }
                foreach (var entry in invalidAddProfileList)
	            {
	                invalidProfiles.Add(entry.Key, entry.Value);
	            }
	            foreach (var entry in invalidInsertProfileList)
	            {
	                invalidProfiles.Add(entry.Key, entry.Value);
	            }
	            foreach (var entry in invalidQueryProfileList)
	            {
	                invalidProfiles.Add(entry.Key, entry.Value);
	            }

				// The merged dictionary is stored before the check, so a successful save replaces
				// earlier failures with an empty dictionary.
				this.State["PeldeRel.InvalidProfileList"] = invalidProfiles;

				// invalid profiles found
				if (invalidProfiles.Count > 0)
				{
					// Returning here leaves every list unwritten, including the ones that passed
					// validation.
					return false;
				}

				// save arvhie not for Outlook application selected
				if (profileArchiveList != null)
				{
					// Writes run in the order archive, mail archive, add, insert, query, then send
					// mode; an exception from one write stops all later ones.
					this.Services.Get<IOfficeIntegrationService>().WriteOiArchiveProfiles(profileArchiveList);
				}

                // save archive mail not for other then Outlook selected
                if (profileArchiveMailList != null)
                {
                    // For Outlook, GetData stored this list instead of the archive list, so
                    // normally only one of these two writes runs.
                    this.Services.Get<IOfficeIntegrationService>().WriteOiArchiveMailProfiles(profileArchiveMailList);
                }

				// save add
				if (profileAddList != null)
				{
					this.Services.Get<IOfficeIntegrationService>().WriteOiAddProfiles(profileAddList);
				}

				// save insert
				if (profileInsertList != null)
				{
					this.Services.Get<IOfficeIntegrationService>().WriteOiInsertProfiles(profileInsertList);
				}

				// save query
				if (profileQueryList != null)
				{
					this.Services.Get<IOfficeIntegrationService>().WriteOiQueryProfiles(profileQueryList);
				}

                // save send mode
			    var source = this.State["PeldeRel.Configuration.OutlookSendMode"] as string;
                if (!string.IsNullOrEmpty(source))
                {
                    // The Outlook send mode comes from State and is written only when it is
                    // non-empty; a null or empty value is not written at all.
                    this.Services.Get<IOfficeIntegrationService>().WriteOutlookSendMode(source);
                }

				// True means every present list passed validation and was handed to the service
				// for writing.
				return true;
			}
		}

		#endregion

		#endregion
	}
}
