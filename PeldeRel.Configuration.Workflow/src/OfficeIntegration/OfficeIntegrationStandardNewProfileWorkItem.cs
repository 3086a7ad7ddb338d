/*
 * Runs the dialog that creates a new office-integration profile and adds it to the profile lists
 * held in the parent work item's State. Startup creates an SDI workspace and the view smart part,
 * and proposes a free copy name in State when the injected profile is an archive profile.
 * SaveNewProfile reads the name back from State and either clones the injected profile or builds a
 * new one from the section key, with defaults that depend on the data manager's mode. Name checks
 * are repeated against the matching parent list before anything is stored. OnInitialized must run
 * before activation so the action context exists when it is published.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Workflow.OfficeIntegration
{
	/// <summary>
	/// Work item registered under this key; its three constructor inputs are optional injections,
	/// so each may arrive as null.
	/// </summary>
	[WorkItem("PeldeRel.Configuration.Workflow.OfficeIntegrationStandardNewProfileWorkItem")]
	public sealed class OfficeIntegrationStandardNewProfileWorkItem : UIWorkItem
	{
		#region private members

		/// <summary>
		/// View created in OnRunStarted; the closing handler compares against its platform object
		/// to decide whether closing the window ends this work item.
		/// </summary>
		private ISmartPart smartPart;
		/// <summary>
		/// Window hosting the smart part; null when the workspace manager returns something that is
		/// not an IShellWorkspace, in which case nothing is shown.
		/// </summary>
		private IShellWorkspace shellWorkspace;
		/// <summary>
		/// Created in OnInitialized and passed to the action manager on every activation and
		/// deactivation.
		/// </summary>
		private OfficeIntegrationStandardNewProfileActionContext actionContext;

		/// <summary>
		/// Raw application name, compared against OiApplication member names in
		/// GetSelectedOiApplication.
		/// </summary>
		private readonly string applicationKey;

		/// <summary>
		/// Used only when no profile is injected; its text picks which kind of profile
		/// SaveNewProfile builds.
		/// </summary>
		private readonly string sectionKey;

		/// <summary>
		/// Profile to copy; null means a new profile is built from defaults instead.
		/// </summary>
		private readonly OiProfileBase oiProfile;

		#endregion private members

		#region events

		/// <summary>
		/// Raised from OnActivated and OnDeactivated with the same action context, so the action
		/// manager can switch this dialog's actions on and off.
		/// </summary>
		[EventPublication("topic://IActionManager/ActivateActionContext")]
		public event EventHandler<ActionContextEventArgs> ActivateActionContext;

		[EventPublication("topic://IActionManager/DeactivateActionContext")]
		public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

		#endregion events

		/// <summary>
		/// Initializes a new instance of the <see cref="OfficeIntegrationStandardNewProfileWorkItem"/> class.
		/// </summary>
		/// <param name="application">Current office application</param>
		/// <param name="oiProfile">Selected OI profile</param>
		/// <param name="sectionKey">Section key of the new profile</param>
		public OfficeIntegrationStandardNewProfileWorkItem(
			[Dependency(Name = "DependencyResolutionLocatorKey.OfficeIntegrationApplicationLocatorKey", NotPresentBehavior = NotPresentBehavior.Ignore)] string application,
			[Dependency(Name = "DependencyResolutionLocatorKey.OfficeIntegrationCopyOfOiProfile", NotPresentBehavior = NotPresentBehavior.Ignore)] OiProfileBase oiProfile,
			[Dependency(Name = "DependencyResolutionLocatorKey.OfficeIntegrationSectionKey", NotPresentBehavior = NotPresentBehavior.Ignore)] string sectionKey)
		{
			// Save keys
			applicationKey = application;
			// Nothing is validated here; the null cases are handled where the values are used.
			this.oiProfile = oiProfile;
			this.sectionKey = sectionKey;
		}

		#region overrides

		/// <summary>
		/// Called when the work item is initialized.
		/// </summary>
		protected override void OnInitialized()
		{
			using (DmsRecorder.RecordScope(Reasons.FunctionArgument, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardNewProfileWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
			{
				base.OnInitialized();

				// Later read by OnActivated and OnDeactivated, which hand it on unchecked.
				actionContext = Items.AddNew<OfficeIntegrationStandardNewProfileActionContext>();
			}
		}

		/// <summary>
		/// Called when the work item is started.
		/// </summary>
		protected override void OnRunStarted()
		{
			using (DmsRecorder.RecordScope(Reasons.FunctionArgument, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardNewProfileWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
			{
				base.OnRunStarted();

				var wsManager = Services.Get<IWorkspaceManager>();

				// A fresh GUID gives each dialog instance its own workspace name.
				shellWorkspace = wsManager.AddNewWorkspace(Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;

				if (shellWorkspace != null)
				{
					((Form)shellWorkspace.MainWindow.PlatformObject).Name = "OfficeIntegrationStandardNewProfileView";

					// Lets the user closing the window terminate this work item.
					shellWorkspace.SmartPartClosing += ShellWorkspaceSmartPartClosing;
				}

				var smartPartManager = Services.Get<ISmartPartManager>();

				smartPart = smartPartManager.AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardNewProfileView", this);

				// Only exact OiProfileArchive and OiProfileArchiveMail types get a proposed name;
				// a copied query, insert or add profile leaves the name entry in State unset.
				if (oiProfile != null)
				{
					if (oiProfile.GetType() == typeof(OiProfileArchive))
					{
						// GetProfileName returns null when the original name is still free, which
						// leaves the field empty.
						State["PeldeRel.Configuration.OfficeIntegrationNewProfileName"] = GetProfileName();
					}

					if (oiProfile.GetType() == typeof(OiProfileArchiveMail))
					{
						State["PeldeRel.Configuration.OfficeIntegrationNewProfileName"] = GetProfileName();
					}

				}
				else
				{
					// A blank new profile starts with an empty name for the user to type.
					State["PeldeRel.Configuration.OfficeIntegrationNewProfileName"] = string.Empty;
				}

				// The dialog is shown only when both parts exist; otherwise the work item runs
				// with no visible window.
				if (shellWorkspace != null && smartPart != null)
				{
					shellWorkspace.Show(smartPart);
				}
			}
		}

		#endregion overrides

		#region methods

		/// <summary>
		/// Looks up newName in the parent list that matches the profile's section key. Outlook
		/// archive profiles are checked against the mail list. Tests run in the order Archive,
		/// Query, Insert, Add, so a key containing several of these words uses the first match.
		/// </summary>
		private bool ExistProfileName(OiProfileBase profile, string newName)
		{
			using (DmsRecorder.RecordScope(Reasons.FunctionArgument, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardNewProfileWorkItem, "ExistProfileName", "PeldeRel.Configuration", this, profile, newName))
			{
				// Stays false when no section word matches; becomes null when the parent list is
				// missing or has another type, because of the null-conditional call.
				bool? existName = false;

				if (profile.SectionKey.Contains("Archive"))
				{
					if (GetSelectedOiApplication() == OiApplication.Outlook)
					{
						existName = (Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList"] as System.Collections.Generic.List<OiProfileArchiveMail>)?.Exists(item => item.Name == newName);
					}
					else
					{
						existName = (Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveList"] as System.Collections.Generic.List<OiProfileArchive>)?.Exists(item => item.Name == newName);
					}
				}
				else if (profile.SectionKey.Contains("Query"))
				{
					existName = (Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileQueryList"] as System.Collections.Generic.List<OiProfileQuery>)?.Exists(item => item.Name == newName);
				}
				else if (profile.SectionKey.Contains("Insert"))
				{
					existName = (Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileInsertList"] as System.Collections.Generic.List<OiProfileInsert>)?.Exists(item => item.Name == newName);
				}
				else if (profile.SectionKey.Contains("Add"))
				{
					existName = (Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileAddList"] as System.Collections.Generic.List<OiProfileAdd>)?.Exists(item => item.Name == newName);
				}

				// A missing list counts as "no such name", so the caller may reuse any name.
				if (existName == null)
				{
					return false;
				}

				return (bool)existName;
			}
		}

		/// <summary>
		/// Proposes the first free "Kopie (n) …" name for the injected profile, counting n upward
		/// from 1. Returns null when the profile's own name is still free.
		/// </summary>
		private string GetProfileName()
		{
			using (DmsRecorder.RecordScope(Reasons.FunctionArgument, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardNewProfileWorkItem, "GetProfileName", "PeldeRel.Configuration", this))
			{
				if (ExistProfileName(oiProfile, oiProfile.Name))
				{
					if (oiProfile.Name.Contains("Kopie ("))
					{
						// Drops the first seven characters, the length of "Kopie (". Example with
						// "Kopie (2) von Brief": str is "2) von Brief", the loop stops at index 2,
						// and strEnd becomes ") von Brief".
						var str = oiProfile.Name.Substring(7);

						int index = 0;
						do
						{
							index++;
						}
						while (index < str.Length && str[index - 1] != ')');

						var strEnd = str.Substring(index - 1);

						var count = 0;
						string newName;
						// With strEnd ") von Brief", this tries "Kopie (1) von Brief", then "Kopie
						// (2) von Brief", and so on, returning the first name not found in the
						// parent list.
						do
						{
							count++;
							newName = "Kopie (" + count + strEnd;
						}
						while (ExistProfileName(oiProfile, newName));


						return newName;
					}
					else if (oiProfile.Name.Contains("Kopie von"))
					{
						// "Kopie von Brief" loses its "Kopie von " prefix, so the candidates are
						// "Kopie (1) von Brief", "Kopie (2) von Brief", …
						var count = 0;
						string newName;
						string startNewName;
						string oldName;
						do
						{
							count++;
							startNewName = "Kopie (" + count + ") von ";
							oldName = oiProfile.Name.Replace("Kopie von ", "");
							newName = startNewName + oldName;
						}
						while (ExistProfileName(oiProfile, newName));

						return startNewName + oldName;
					}
					else
					{
						// A plain name such as "Brief" is turned into "Kopie (1) von Brief", then
						// "Kopie (2) von Brief", until one is free; the Replace call has no effect
						// when the prefix is absent.
						var count = 0;
						string newName;
						string startNewName;
						string oldName;
						do
						{
							count++;
							startNewName = "Kopie (" + count + ") von ";
							oldName = oiProfile.Name.Replace("Kopie von ", "");
							newName = startNewName + oldName;
						}
						while (ExistProfileName(oiProfile, newName));

						return startNewName + oldName;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Called when the work item is activated.
		/// </summary>
		protected override void OnActivated()
		{
			using (DmsRecorder.RecordScope(Reasons.FunctionArgument, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardNewProfileWorkItem, "OnActivated", "PeldeRel.Configuration", this))
			{
				base.OnActivated();

				// Notfiy the action manage that a action context has been activated.
				EventHandler<ActionContextEventArgs> handler = ActivateActionContext;
				// Reading the event into a local before the null check means a subscriber removed
				// in between cannot make the call fail.
				if (handler != null)
				{
					handler(this, new ActionContextEventArgs(actionContext, true, true));
				}
			}
		}

		/// <summary>
		/// Called when the work item is deactivated.
		/// </summary>
		protected override void OnDeactivated()
		{
			using (DmsRecorder.RecordScope(Reasons.FunctionArgument, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardNewProfileWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
			{
				base.OnDeactivated();

				// Notfiy the action manage that a action context has been deactivated.
				EventHandler<ActionContextEventArgs> handler = DeactivateActionContext;
				if (handler != null)
				{
					handler(this, new ActionContextEventArgs(actionContext, true, true));
				}
			}
		}

		private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs args)
		{
			using (DmsRecorder.RecordScope(Reasons.FunctionArgument, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardNewProfileWorkItem, "ShellWorkspaceSmartPartClosing", "PeldeRel.Configuration", this))
			{
				// Reacts only to closing this dialog's own smart part. The status check keeps
				// Terminate from running again once the work item has already ended.
				if (args.SmartPart == smartPart.PlatformObject && Status != WorkItemStatus.Terminated)
				{
					Terminate();
				}
			}
		}

		/// <summary>
		/// Adds the profile named in State to the parent list and then terminates. An empty name, a
		/// copy of a non-archive profile, or an unmatched section key skips straight to Terminate.
		/// A duplicate name shows message DMS90050 and returns without terminating, so the dialog
		/// stays open for another name.
		/// </summary>
		public void SaveNewProfile()
		{
			using (DmsRecorder.RecordScope(Reasons.FunctionArgument, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardNewProfileWorkItem, "SaveNewProfile", "PeldeRel.Configuration", this))
			{
				var profileName = State["PeldeRel.Configuration.OfficeIntegrationNewProfileName"] as string;

				var dataManger = Services.Get<IDmsDataManger>();

				if (!string.IsNullOrEmpty(profileName))
				{
					var selectedOiApplication = GetSelectedOiApplication();

					if (oiProfile != null)
					{
						// Copying is handled only for archive section keys; the clone gets the new
						// name so the original in the list is left unchanged.
						if (oiProfile.SectionKey.Contains("Archive"))
						{
							if (selectedOiApplication == OiApplication.Outlook)
							{
								// The "as" casts give null when the injected profile's type does
								// not fit the selected application, and then nothing is added.
								var archiveMailProfile = (oiProfile as OiProfileArchiveMail)?.Clone() as OiProfileArchiveMail;
								if (archiveMailProfile != null)
								{
									archiveMailProfile.Name = profileName;

									// Catches a name typed by the user that differs from the
									// proposal but is already taken.
									if (ExistProfileName(archiveMailProfile, profileName))
									{
										Services.Get<IMessageManager>().Show(this, "DMS90050");
										return;
									}

									// The list is written back under the same key after adding;
									// when the list is missing, null is stored there.
									var list = Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList"] as System.Collections.Generic.List<OiProfileArchiveMail>;
									list?.Add(archiveMailProfile);
									Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList"] = list;
								}
							}
							else
							{
								var archiveProfile = (oiProfile as OiProfileArchive)?.Clone() as OiProfileArchive;
								if (archiveProfile != null)
								{
									archiveProfile.Name = profileName;

									if (ExistProfileName(archiveProfile, profileName))
									{
										Services.Get<IMessageManager>().Show(this, "DMS90050");
										return;
									}

									var list = Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveList"] as System.Collections.Generic.List<OiProfileArchive>;
									list?.Add(archiveProfile);
									Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveList"] = list;
								}
							}
						}
					}
					else
					{
						// For a new profile the section key decides the kind. The data manager's
						// IsBo and IsUMarktWithRp checks then pick the Ddc and mask defaults, in
						// that order of precedence.
						if (sectionKey.Contains("Archive"))
						{
							string ddc;
							string mask;
							if (dataManger.IsBo())
							{
								ddc = "I_KAMMER";
								mask = "ABLAGE_BO_OI";
							}
							else if (dataManger.IsUMarktWithRp())
							{
								ddc = "I_ARCHIV";
								mask = "RPCLASSIC_UNT_ABLAGE_MP";
							}
							else
							{
								ddc = "I_ARCHIV";
								mask = "ABLAGE_UNIVERSAL";
							}


							// Outlook gets a mail archive profile that archives attachments and
							// the original by default; other applications get a plain archive
							// profile. Both start active with an empty mapping list.
							if (selectedOiApplication == OiApplication.Outlook)
							{
								var archiveMailProfile = new OiProfileArchiveMail(selectedOiApplication)
								{
									Name = profileName,
									SectionKey = sectionKey,
									Ddc = ddc,
									Mask = mask,
									Active = true,
									Mappings = new System.Collections.Generic.List<FieldMapping>(),
									ArchiveAttachments = true,
									AttachmentsOnlyFiles = false,
									ArchiveOriginal = true,
								};

								if (ExistProfileName(archiveMailProfile, profileName))
								{
									Services.Get<IMessageManager>().Show(this, "DMS90050");
									return;
								}

								var list = Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList"] as System.Collections.Generic.List<OiProfileArchiveMail>;
								list?.Add(archiveMailProfile);
								Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList"] = list;
							}
							else
							{
								var archiveProfile = new OiProfileArchive(selectedOiApplication)
								{
									Name = profileName,
									SectionKey = sectionKey,
									Ddc = ddc,
									Mask = mask,
									Active = true,
									Mappings = new System.Collections.Generic.List<FieldMapping>(),
								};

								if (ExistProfileName(archiveProfile, profileName))
								{
									Services.Get<IMessageManager>().Show(this, "DMS90050");
									return;
								}

								var list = Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveList"] as System.Collections.Generic.List<OiProfileArchive>;
								list?.Add(archiveProfile);
								Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveList"] = list;
							}
						}
						else if (sectionKey.Contains("Query"))
						{
							string ddc;
							string mask;
							if (dataManger.IsBo())
							{
								ddc = "I_KAMMER";
								mask = "SUCHE_BO_UNIVERSAL";
							}
							else if (dataManger.IsUMarktWithRp())
							{
								ddc = "I_ARCHIV";
								mask = "RPCLASSIC_UNT_SUCHE_EXPERT";
							}
							else
							{
								ddc = "I_ARCHIV";
								mask = "SUCHE_UNIVERSAL";
							}

							var profileQuery = new OiProfileQuery(selectedOiApplication)
							{
								Name = profileName,
								SectionKey = sectionKey,
								Ddc = ddc,
								Mask = mask,
								Active = true,
							};

							if (ExistProfileName(profileQuery, profileName))
							{
								Services.Get<IMessageManager>().Show(this, "DMS90050");
								return;
							}

							var list = Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileQueryList"] as System.Collections.Generic.List<OiProfileQuery>;
							list?.Add(profileQuery);
							Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileQueryList"] = list;
						}
						else if (sectionKey.Contains("Add"))
						{
							string ddc;
							string mask;
							OiProfileArchive childProfileArchive = null;
							OiProfileArchiveMail childProfileArchiveMail = null;
							OiProfileQuery childProfileQuery = null;
							if (dataManger.IsBo())
							{
								ddc = "Standard";
								mask = "Standard";
							}
							else if (dataManger.IsUMarktWithRp())
							{
								ddc = "Allgemein";
								mask = "Expertensuche";
							}
							else
							{
								// In the default mode an add profile links to existing child
								// profiles instead of setting Ddc and mask names directly.
								if (selectedOiApplication == OiApplication.Outlook)
								{
									var list = Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList"] as System.Collections.Generic.List<OiProfileArchiveMail>;
									// Prefers the archive profile named "Archivieren".
									// SingleOrDefault throws if that name occurs more than once,
									// and the fallback is the first list entry.
									childProfileArchiveMail = list?.SingleOrDefault(item => item.Name == "Archivieren");

									if (childProfileArchiveMail == null && list?.Count > 0)
									{
										childProfileArchiveMail = list[0];
									}
								}
								else
								{
									var list = Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveList"] as System.Collections.Generic.List<OiProfileArchive>;
									childProfileArchive = list?.SingleOrDefault(item => item.Name == "Archivieren");

									if (childProfileArchive == null && list?.Count > 0)
									{
										childProfileArchive = list[0];
									}
								}

								var queryProfiles = Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileQueryList"] as System.Collections.Generic.List<OiProfileQuery>;
								// The query child has no fallback and stays null when no profile
								// is named "Abfragen".
								childProfileQuery = queryProfiles?.SingleOrDefault(item => item.Name == "Abfragen");

								// In this mode Ddc and mask hold the expected child profile names
								// rather than the values used in the other modes.
								ddc = "Archivieren";
								mask = "Abfragen";
							}

							var profileAdd = new OiProfileAdd(selectedOiApplication)
							{
								Name = profileName,
								SectionKey = sectionKey,
								Ddc = ddc,
								Mask = mask,
								Active = true,
								ArchiveMailProfile = childProfileArchiveMail,
								ArchiveProfile = childProfileArchive,
								QueryProfile = childProfileQuery,
							};

							if (ExistProfileName(profileAdd, profileName))
							{
								Services.Get<IMessageManager>().Show(this, "DMS90050");
								return;
							}

							var listAdd = Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileAddList"] as System.Collections.Generic.List<OiProfileAdd>;
							listAdd?.Add(profileAdd);
							Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileAddList"] = listAdd;
						}
						else if (sectionKey.Contains("Insert"))
						{
							string ddc;
							string mask;
							if (dataManger.IsBo())
							{
								ddc = "I_KAMMER";
								mask = "SUCHE_BO_UNIVERSAL";
							}
							else if (dataManger.IsUMarktWithRp())
							{
								ddc = "I_ARCHIV";
								mask = "RPCLASSIC_UNT_SUCHE_EXPERT";
							}
							else
							{
								ddc = "I_ARCHIV";
								mask = "SUCHE_UNIVERSAL";
							}

							var profileInsert = new OiProfileInsert(selectedOiApplication)
							{
								Name = profileName,
								SectionKey = sectionKey,
								Ddc = ddc,
								Mask = mask,
								Active = true,
							};

							if (ExistProfileName(profileInsert, profileName))
							{
								Services.Get<IMessageManager>().Show(this, "DMS90050");
								return;
							}

							var list = Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileInsertList"] as System.Collections.Generic.List<OiProfileInsert>;
							list?.Add(profileInsert);
							Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileInsertList"] = list;
						}
					}
				}

				// Reached after a successful add and also after every path that adds nothing.
				Terminate();
			}
		}

		/// <summary>
		/// Ends the dialog without saving anything.
		/// </summary>
		public void Close()
		{
			using (DmsRecorder.RecordScope(Reasons.FunctionArgument, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardNewProfileWorkItem, "Close", "PeldeRel.Configuration", this))
			{
				Terminate();
			}
		}

		/// <summary>
		/// Maps applicationKey to the OiApplication member whose name it equals exactly. For
		/// example "Outlook" yields Outlook, while a null or unknown key yields None, which the
		/// Outlook checks treat as a non-mail application.
		/// </summary>
		private OiApplication GetSelectedOiApplication()
		{
			using (DmsRecorder.RecordScope(Reasons.FunctionArgument, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationStandardWorkItem, "GetSelectedOiApplication", "PeldeRel.Configuration", this))
			{
				var result = OiApplication.None;

				if (applicationKey == OiApplication.InternetExplorer.ToString())
				{
					result = OiApplication.InternetExplorer;
				}
				else if (applicationKey == OiApplication.MicrosoftOffice.ToString())
				{
					result = OiApplication.MicrosoftOffice;
				}
				else if (applicationKey == OiApplication.GeneralApplication.ToString())
				{
					result = OiApplication.GeneralApplication;
				}
				else if (applicationKey == OiApplication.Outlook.ToString())
				{
					result = OiApplication.Outlook;
				}

				return result;
			}
		}

		#endregion methods
	}
}
