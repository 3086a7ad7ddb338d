/*
 * Lets an administrator assign DMS users and groups to an office integration profile through two
 * item selectors, one in each deck workspace, and writes the chosen names back into the profile as
 * semicolon-terminated strings. The constructor takes a snapshot of the profile, and OnInitialized
 * creates the action context that OnActivated later publishes. OnRunStarted opens an SDI shell
 * workspace and adds the main view. It then fills the group selector and after that the user
 * selector, marking names already in the profile as assigned. The work item ends through
 * SaveAccess, CancelAccess or closing the window, and all three call Terminate.
 */
namespace PeldeRel.Configuration.Workflow.OfficeIntegration
{
    using System;
    using System.Collections.Generic;

    using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
    using OiProfileTypes = Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using PeldeRel.Configuration.Interface;
    using PeldeRel.Configuration.Interface.Business;
    using PeldeRel.Configuration.Interface.Services;
    using Torderel.Framework.ActionModel;
    using Torderel.Framework.Collections;
    using Torderel.Framework.Configuration;
    using Torderel.Framework.EventModel;
    using Torderel.Framework.MicroParts.ItemSelector;
    using Torderel.Framework.ObjectBuilder;
    using Torderel.Framework.PresentationModel;
    using Torderel.Framework.PresentationModel.SmartParts;
    using Torderel.Framework.PresentationModel.Workspaces;
    using Torderel.Framework.WorkItemModel;

    public sealed class OfficeIntegrationAccessWorkItem : UIWorkItem
    {
        private ISmartPart smartPart;
        /// <summary>
        /// Holds whichever selector work item was created last, which after OnRunStarted is the
        /// users selector because groups are set up first; the two selectors' data are kept apart
        /// in itemSelectorDataUsers and itemSelectorDataGroups.
        /// </summary>
        private IItemSelectorWorkItem itemSelectorWorkItem;
        private OfficeIntegrationAccessActionContext actionContext;
        /// <summary>
        /// Profile object received by dependency injection; SaveAccess overwrites its GroupList and
        /// UserList in place.
        /// </summary>
        private OiProfileTypes.OiProfileBase profile;
        /// <summary>
        /// Snapshot that CancelAccess assigns back to the profile field.
        /// </summary>
        private readonly OiProfileTypes.OiProfileBase originalProfile;
        private IItemSelectorData itemSelectorDataUsers;
        private IItemSelectorData itemSelectorDataGroups;

        /// <summary>
        /// The profile is resolved under the named dependency key, and CreateCopy runs at once, so
        /// the snapshot reflects the profile as it was before the dialog opened.
        /// </summary>
        public OfficeIntegrationAccessWorkItem([Dependency(Name = "DependencyResolutionLocatorKey.OfficeIntegrationAccessProfile", NotPresentBehavior = NotPresentBehavior.ReturnDefault)] OiProfileTypes.OiProfileBase profile)
        {
            this.profile = profile;
            this.originalProfile = profile.CreateCopy();
        }

        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        /// <summary>
        /// The action context is created here because OnActivated publishes it.
        /// </summary>
        protected override void OnInitialized()
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationAccessWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
            {
                base.OnInitialized();

                // create action context
                this.actionContext = this.Items.AddNew<OfficeIntegrationAccessActionContext>();
            }
        }

        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationAccessWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();

                // Creates a uniquely named SDI workspace; if the result is not a shell workspace,
                // the cast gives null, the form is neither named nor shown, and the selectors are
                // still filled.
                IShellWorkspace workspace = this.Services.Get<IWorkspaceManager>().AddNewWorkspace(Guid.NewGuid().ToString(), "Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", this) as IShellWorkspace;
                if (workspace != null)
                {
                    ((System.Windows.Forms.Form)workspace.MainWindow.PlatformObject).Name = "OfficeIntegrationAccessView";
                    // Closing the window ends the work item through
                    // ShellWorkspaceSmartPartClosing.
                    workspace.SmartPartClosing += this.ShellWorkspaceSmartPartClosing;
                }

                // zuerst den Smartpart laden, der die gesamte Oberfläche beeinflusst
                // danach die kleineren Smartparts hinzufügen
                this.smartPart = this.Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.OfficeIntegrationAccessView", this);

                // Both Run methods look up their deck workspace by name, so they come after the
                // main view is added; groups are set up before users.
                this.RunDeckWorkspaceAccessGroups();
                this.RunDeckWorkspaceAccessUsers();

                // Show is skipped if either the workspace or the view could not be created.
                if (workspace != null && this.smartPart != null)
                {
                    workspace.Show(this.smartPart);
                }
            }
        }

        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationAccessWorkItem, "OnActivated", "PeldeRel.Configuration", this))
            {
                base.OnActivated();

                // Publishes the action context on the action manager topic each time the work item
                // is activated; with no subscriber, nothing is raised.
                this.ActivateActionContext?.Invoke(this, new ActionContextEventArgs(this.actionContext, true, true));
            }
        }

        private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationAccessWorkItem, "ShellWorkspaceSmartPartClosing", "PeldeRel.Configuration", this))
            {
                // Reacts only when this dialog's own view closes; the status check prevents a
                // second Terminate after SaveAccess or CancelAccess has already ended the work
                // item.
                if (e.SmartPart == this.smartPart.PlatformObject && this.Status != WorkItemStatus.Terminated)
                {
                    this.Terminate();
                }
            }
        }

        private static bool ListContainsEntry(string list, string entry)
        {
            return Array.IndexOf(list.Split(';'), entry) >= 0;
        }

        private void RunDeckWorkspaceAccessUsers()
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationAccessWorkItem, "RunDeckWorkspaceAccessUsers", "PeldeRel.Configuration", this))
            {
                IWorkspace workspace = this.Workspaces.Get("deckWorkspaceAccessUsers");

                // The selector implementation is taken from the type catalog; if no type is
                // registered, no new selector is created here.
                Type itemSelectorType = this.Services.Get<ITypeCatalog>().GetRegisteredType(typeof(IItemSelectorWorkItem));
                if (itemSelectorType != null)
                {
                    this.itemSelectorWorkItem = this.Items.AddNew(itemSelectorType) as IItemSelectorWorkItem;
                }

                if (this.itemSelectorWorkItem != null)
                {
                    // Both selectors use the same options, ORed onto an empty flag value: search
                    // and filter follow focus, content is compared as strings, shortcuts move
                    // items, and several source items can be picked at once.
                    var options = (ItemSelectorOptions)0;
                    options |= ItemSelectorOptions.SearchReplaceTargetIfHasFocus;
                    options |= ItemSelectorOptions.FilterSearchSourceIfHasFocus;
                    options |= ItemSelectorOptions.SearchReplaceTargetConvertContentToString;
                    options |= ItemSelectorOptions.SearchReplaceSourceConvertContentToString;
                    options |= ItemSelectorOptions.SearchFilterContainsStringConvertToString;
                    options |= ItemSelectorOptions.MoveItemsWithShortcuts;
                    options |= ItemSelectorOptions.CanSelectMultipleSourceItems;

                    this.itemSelectorDataUsers = this.itemSelectorWorkItem.DataItem;
                    this.itemSelectorDataUsers.SourceHeader = "Verfügbare Benutzer:";
                    this.itemSelectorDataUsers.TargetHeader = "Zugeordnete Benutzer:";
                    this.itemSelectorDataUsers.SourceStatus = string.Empty;
                    this.itemSelectorDataUsers.TargetStatus = string.Empty;

                    // The same Name column, bound through the item's Data to the user's Langname,
                    // is used in the source, target and search grids.
                    this.itemSelectorDataUsers.DataProvider.SourceItems.AddColumn(typeof(IDmsUser), "Data.Langname", "Name", false);
                    this.itemSelectorDataUsers.DataProvider.TargetItems.AddColumn(typeof(IDmsUser), "Data.Langname", "Name", false);
                    this.itemSelectorDataUsers.DataProvider.SearchItems.AddColumn(typeof(IDmsUser), "Data.Langname", "Name", false);

                    // Both lists are emptied before filling, so only the users loaded below
                    // appear.
                    this.itemSelectorDataUsers.DataProvider.TargetItems.Clear();
                    this.itemSelectorDataUsers.DataProvider.SourceItems.Clear();

                    // Benutzer laden
                    List<IDmsUser> users = this.Services.Get<IDmsDataManger>().GetDmsUsers(false);

                    foreach (IDmsUser user in users)
                    {
                        // A user with a blank Vollname or Langname is neither offered nor shown as
                        // assigned.
                        if (!string.IsNullOrWhiteSpace(user.Vollname) && !string.IsNullOrWhiteSpace(user.Langname))
                        {
                            HierarchicalCollectionItem dmsUserItem = new HierarchicalCollectionItem(null)
                            {
                                Data = user,
                                Presentation = new GenericPresentation { Text = user.Langname }
                            };

                            this.itemSelectorDataUsers.DataProvider.SourceItems.Add(dmsUserItem);

                            // schon vorhandene Einträge auf der Zielseite führen
                            if (this.profile != null && this.profile.UserList != null)
                            {
                                // A user counts as assigned if either name occurs in the stored
                                // UserList, while SaveAccess writes back Vollname. For example,
                                // with UserList "A;B;" a user whose Vollname is "B" gets a clone
                                // in the target list, and the source entry is hidden so the user
                                // is not listed twice.
                                if (ListContainsEntry(this.profile.UserList, user.Langname) || ListContainsEntry(this.profile.UserList, user.Vollname))
                                {
                                    this.itemSelectorDataUsers.DataProvider.TargetItems.Add(dmsUserItem.Clone() as HierarchicalCollectionItem);
                                    dmsUserItem.Presentation.Visible = false;
                                }
                            }
                        }
                    }

                    // Starts the selector in the users deck with the horizontal grid layout.
                    this.itemSelectorWorkItem.Run(workspace, options, "Torderel.Framework.MicroParts.ItemSelector.ItemSelectorHorizontalGridSmartPart");
                }
            }
        }

        private void RunDeckWorkspaceAccessGroups()
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationAccessWorkItem, "RunDeckWorkspaceAccessGroups", "PeldeRel.Configuration", this))
            {
                IWorkspace workspace = this.Workspaces.Get("deckWorkspaceAccessGroups");

                Type itemSelectorType = this.Services.Get<ITypeCatalog>().GetRegisteredType(typeof(IItemSelectorWorkItem));
                if (itemSelectorType != null)
                {
                    this.itemSelectorWorkItem = this.Items.AddNew(itemSelectorType) as IItemSelectorWorkItem;
                }

                if (this.itemSelectorWorkItem != null)
                {
                    var options = (ItemSelectorOptions)0;
                    options |= ItemSelectorOptions.SearchReplaceTargetIfHasFocus;
                    options |= ItemSelectorOptions.FilterSearchSourceIfHasFocus;
                    options |= ItemSelectorOptions.SearchReplaceTargetConvertContentToString;
                    options |= ItemSelectorOptions.SearchReplaceSourceConvertContentToString;
                    options |= ItemSelectorOptions.SearchFilterContainsStringConvertToString;
                    options |= ItemSelectorOptions.MoveItemsWithShortcuts;
                    options |= ItemSelectorOptions.CanSelectMultipleSourceItems;

                    this.itemSelectorDataGroups = this.itemSelectorWorkItem.DataItem;
                    this.itemSelectorDataGroups.SourceHeader = "Verfügbare Gruppen:";
                    this.itemSelectorDataGroups.TargetHeader = "Zugeordnete Gruppen:";
                    this.itemSelectorDataGroups.SourceStatus = string.Empty;
                    this.itemSelectorDataGroups.TargetStatus = string.Empty;

                    // Groups are displayed by DisplayName in all three grids but are matched and
                    // saved by Fullname.
                    this.itemSelectorDataGroups.DataProvider.SourceItems.AddColumn(typeof(IDmsGroup), "Data.DisplayName", "Name", false);
                    this.itemSelectorDataGroups.DataProvider.TargetItems.AddColumn(typeof(IDmsGroup), "Data.DisplayName", "Name", false);
                    this.itemSelectorDataGroups.DataProvider.SearchItems.AddColumn(typeof(IDmsGroup), "Data.DisplayName", "Name", false);

                    this.itemSelectorDataGroups.DataProvider.TargetItems.Clear();
                    this.itemSelectorDataGroups.DataProvider.SourceItems.Clear();

                    // Groupen laden
                    List<IDmsGroup> groups = this.Services.Get<IDmsDataManger>().GetDmsGroupList();

                    // Unlike users, every group is offered, whatever its names.
                    foreach (IDmsGroup group in groups)
                    {
                        HierarchicalCollectionItem dmsGroupItem = new HierarchicalCollectionItem(null)
                        {
                            Data = group,
                            Presentation = new GenericPresentation { Text = group.DisplayName }
                        };

                        this.itemSelectorDataGroups.DataProvider.SourceItems.Add(dmsGroupItem);

                        // schon vorhandene Einträge auf der Zielseite führen
                        if (this.profile != null && this.profile.GroupList != null && ListContainsEntry(this.profile.GroupList, group.Fullname))
                        {
                            // As with users, a clone goes to the target list and the source item
                            // is hidden, but the match is on Fullname only.
                            this.itemSelectorDataGroups.DataProvider.TargetItems.Add(dmsGroupItem.Clone() as HierarchicalCollectionItem);
                            dmsGroupItem.Presentation.Visible = false;
                        }
                    }

                    this.itemSelectorWorkItem.Run(workspace, options, "Torderel.Framework.MicroParts.ItemSelector.ItemSelectorHorizontalGridSmartPart");
                }
            }
        }

        /// <summary>
        /// Rebuilds both lists from the selectors' target items, overwriting GroupList and UserList
        /// on the profile object itself, and then ends the work item. A list stays untouched if its
        /// selector data was never set.
        /// </summary>
        public void SaveAccess()
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationAccessWorkItem, "SaveAccess", "PeldeRel.Configuration", this))
            {
                if (this.itemSelectorDataGroups != null && this.itemSelectorDataGroups.DataProvider != null && this.itemSelectorDataGroups.DataProvider.TargetItems != null)
                {
                    this.profile.GroupList = string.Empty;

                    foreach (HierarchicalCollectionItem hierarchicalCollectionItem in this.itemSelectorDataGroups.DataProvider.TargetItems)
                    {
                        IDmsGroup dmsGroup = hierarchicalCollectionItem.Data as IDmsGroup;
                        // Each entry is followed by a semicolon, so groups G1 and G2 give "G1;G2;"
                        // and no groups give an empty string; an item whose Data is not a group
                        // adds a bare ";".
                        this.profile.GroupList = this.profile.GroupList + dmsGroup?.Fullname + ";";
                    }
                }

                if (this.itemSelectorDataUsers != null && this.itemSelectorDataUsers.DataProvider != null && this.itemSelectorDataUsers.DataProvider.TargetItems != null)
                {
                    this.profile.UserList = string.Empty;

                    foreach (HierarchicalCollectionItem hierarchicalCollectionItem in this.itemSelectorDataUsers.DataProvider.TargetItems)
                    {
                        IDmsUser dmsUser = hierarchicalCollectionItem.Data as IDmsUser;
                        // Users are saved by Vollname, which the loader also accepts when
                        // matching.
                        this.profile.UserList = this.profile.UserList + dmsUser?.Vollname + ";";
                    }
                }

                this.Terminate();
            }
        }

        /// <summary>
        /// Ends the work item without reading the selectors, so the lists chosen in the dialog are
        /// never written to GroupList or UserList.
        /// </summary>
        public void CancelAccess()
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationAccessWorkItem, "CancelAccess", "PeldeRel.Configuration", this))
            {
                // Zugriffsrechte zurücksetzen
                this.profile = this.originalProfile;

                this.Terminate();
            }
        }
    }
}
