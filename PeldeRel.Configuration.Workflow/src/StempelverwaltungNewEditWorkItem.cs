/*
 * Runs the dialog that creates or edits one stamp. The constructor receives the selected stamp or
 * null. OnRunStarted opens a window for the view and builds a new stamp when none was given. It
 * then fills a user selector with all DMS users, puts the already assigned ones in the target
 * list, and stores the stamp in State, where the view and SaveEntry share the same object. The
 * activate, deactivate and terminate overrides publish action-context events. SaveEntry copies the
 * assigned users back into the stamp, adds or updates it, rewrites the stamp settings files and
 * terminates. Closing the window also terminates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using PeldeRel.Configuration.Entitlements;
using PeldeRel.Configuration.Interface;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Collections;
using Torderel.Framework.EventModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;
using PeldeRel.Configuration.Data.Business;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using PeldeRel.Configuration.Workflow.Allgemein.Stempelverwaltung;
using Torderel.Framework.MicroParts.ItemSelector;

namespace PeldeRel.Configuration.Workflow
{
    ///<summary>
    /// Workitem of the module.
    ///</summary>

    [Torderel.Framework.WorkItemModel.WorkItem("PeldeRel.Configuration.Workflow.StempelverwaltungNewEditWorkItem")]
    public sealed class StempelverwaltungNewEditWorkItem : UIWorkItem
    {    
        /// <summary>
        /// The view hosted in the shell workspace; ShellWorkspaceSmartPartClosing compares its
        /// platform object with the closing part so that only this view's closing ends the work
        /// item.
        /// </summary>
        private ISmartPart smartPart;
        /// <summary>
        /// Child work item holding the available and assigned user lists; SaveEntry reads its
        /// TargetItems. It stays null when the type catalog has no type registered for
        /// IItemSelectorWorkItem.
        /// </summary>
        private IItemSelectorWorkItem itemSelectorWorkItem;

        /// <summary>
        /// Created once in OnInitialized; the same instance is passed in every activate, deactivate
        /// and remove event.
        /// </summary>
        StempelverwaltungNewEditActionContext actionContext;

        /// <summary>
        /// Filled with user ids in SaveEntry and then assigned as the stamp's UserIds, so the stamp
        /// refers to this list object itself.
        /// </summary>
        private readonly List<int> userTargetList = new List<int>();
                
        /// <summary>
        /// Either the injected stamp or the one OnRunStarted creates; the same reference is stored
        /// in State for the view.
        /// </summary>
        private IStempel stempel;

        /// <summary>
        /// True only when OnRunStarted created the stamp itself; SaveEntry then calls AddStempel
        /// instead of EditStempel.
        /// </summary>
        private bool addingMode;

        /// <summary>
        /// EventHandler for the ActivateActionContext event.
        /// </summary>
        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        /// <summary>
        /// EventHandler for the DeactivateActionContext event.
        /// </summary>
        [EventPublication("topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

        /// <summary>
        /// EventHandler for the RemoveActionContext event.
        /// </summary>
        [EventPublication("topic://IActionManager/RemoveActionContext")]
        public event EventHandler<ActionContextEventArgs> RemoveActionContext;
        /// <summary>
        /// Creates a new instance of <see cref="StempelverwaltungNewEditWorkItem"/>.
        /// </summary>
        public StempelverwaltungNewEditWorkItem([Dependency(Name = "DependencyResolutionLocatorKey.StempelSelectedEntry", NotPresentBehavior = NotPresentBehavior.Add)] IStempel stempel)
        {
            // A null value here is what makes OnRunStarted build a new stamp and switch to adding
            // mode.
            this.stempel = stempel;
        }

        /// <summary>
        /// Override of the inherited OnInitialized method to add an ActionContextWorkItem.
        /// </summary>
        protected override void OnInitialized()
        {
            using (DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Tracing, OpCodes.KonfigToolWorkflowModule.StempelverwaltungNewEditWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
            {
                // Call inherited member logic.
                base.OnInitialized();

                // Made before the work item runs, so the event handlers below publish a context
                // object instead of null.
                actionContext = Items.AddNew<StempelverwaltungNewEditActionContext>();

            }
        }
        
        /// <summary>
        /// Override of the inherited OnRunStarted method to create a required SmartPart.
        /// </summary>
        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Tracing, OpCodes.KonfigToolWorkflowModule.StempelverwaltungNewEditWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
            {
                // Call inherited member logic.
                base.OnRunStarted();

                // Create a workspace to host the SmartPart.
                IShellWorkspace shellWorkspace = Services.Get<IWorkspaceManager>().AddNewWorkspace(Guid.NewGuid().ToString(), "Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", this) as IShellWorkspace;
                // The as cast yields null for any other workspace type; then the window gets no
                // name, no close handler is attached and the view is never shown.
                if (shellWorkspace != null)
                {
                    ((Form)shellWorkspace.MainWindow.PlatformObject).Name = "StempelverwaltungNewEditView";
                    // Ties closing the window to terminating this work item.
                    shellWorkspace.SmartPartClosing += ShellWorkspaceSmartPartClosing;
                } 
                
                // Create a SmartPart to be displayed inside the workspace.
                smartPart = Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.StempelverwaltungNewEditView", this);

                // Create new StempelEdit-Object or set it up for editing
                if (stempel == null)
                {
                    // Admins get a stamp with Gueltigkeit 0 and no user list. Others get
                    // Gueltigkeit 1 with themselves assigned. Both start at Position 1 with empty
                    // text and path.
                    if (Services.Get<ISaperionAccessController>().IsCurrentUserMemberOfAdminGroup())
                    {
                        stempel = new Stempel();
                        stempel.Gueltigkeit = 0;
                        stempel.Position = 1;
                        stempel.Text = string.Empty;
                        stempel.Pfad = string.Empty;
                        addingMode = true;
                    }
                    else
                    {
                        stempel = new Stempel();
                        stempel.Gueltigkeit = 1;
                        stempel.Position = 1;
                        stempel.Text = string.Empty;
                        stempel.Pfad = string.Empty;
                        stempel.UserIds = new List<int>();
                        // Because the current user's id is in UserIds, the loop below places that
                        // user in the assigned list from the start.
                        stempel.UserIds.Add(Services.Get<ISaperionAccessController>().GetCurrentUserId());
                        addingMode = true;
                    }
                }

                    // "deckWorkspaceUsers" must be the same name as in the view definition
                    // Get Workspace
                    var workspaceUsers = Workspaces.Get("deckWorkspaceUsers");

                    // Add Selector
                    Type workitemType = Services.Get<ITypeCatalog>().GetRegisteredType(typeof(IItemSelectorWorkItem));
                    // If no implementation is registered, the selector and its lists are skipped
                    // entirely.
                    if (workitemType != null)
                        itemSelectorWorkItem = Items.AddNew(workitemType) as IItemSelectorWorkItem;

                    // Set options for selector
                    // Run Selector with given settings
                    if (itemSelectorWorkItem != null)
                    {
                        // Enables search with header and status placeholders, add and remove
                        // buttons, and automatic expanding and dragging.
                        var options =
                            ItemSelectorOptions.SearchFunction |
                            ItemSelectorOptions.SearchPlaceHolderHeader |
                            ItemSelectorOptions.SearchPlaceHolderStatus |

                            ItemSelectorOptions.ButtonAdd |
                            ItemSelectorOptions.ButtonRemove |

                            ItemSelectorOptions.AutoExpand |
                            ItemSelectorOptions.AutoDrag;

                        // All later settings go to this data item, which the selector shows once
                        // Run is called.
                        var data = itemSelectorWorkItem.DataItem;

                        data.SourceHeader = "Verfügbare Benutzer:";
                        data.TargetHeader = "Zugeordnete Benutzer:";

                        data.SourceStatus = string.Empty;
                        data.TargetStatus = string.Empty;
                                                   
                        // The same column is bound to the Data.Langname path of IDmsUser on the
                        // source, target and search lists, each headed "Name".
                        data.DataProvider.SourceItems.AddColumn(typeof(IDmsUser), "Data.Langname", "Name");
                        data.DataProvider.TargetItems.AddColumn(typeof(IDmsUser), "Data.Langname", "Name");
                        data.DataProvider.SearchItems.AddColumn(typeof(IDmsUser), "Data.Langname", "Name");

                        // Both lists are emptied first, so they hold only the users loaded below.
                        data.DataProvider.TargetItems.Clear();
                        data.DataProvider.SourceItems.Clear();

                        foreach (var user in Services.Get<IDmsDataManger>().GetDmsUsers())
                        {
                            // Each item carries the IDmsUser as Data, which SaveEntry later reads
                            // back, and shows the long name as its text.
                            var item =
                                new HierarchicalCollectionItem(null)
                                {
                                    Data = user,
                                    Presentation = new GenericPresentation { Text = user.Langname }
                                };

                            // Every user goes into the source list, including those already
                            // assigned.
                            data.DataProvider.SourceItems.Add(item);

                            // For a new admin stamp UserIds is null, so nothing is pre-assigned.
                            // Example: with UserIds {7}, user 7 gets a visible clone in the target
                            // list and a hidden original in the source list, while every other
                            // user appears only in the source.
                            if(stempel.UserIds != null)
                                if (stempel.UserIds.Contains(user.Id))
                                {
                                    // The target receives a clone, not the same item object. The
                                    // source original stays in its list but is hidden, so an
                                    // assigned user is visible in only one list.
                                    data.DataProvider.TargetItems.Add(item.Clone() as HierarchicalCollectionItem);
                                    item.Presentation.Visible = false;
                                }
                        }

                        // Shows the selector as a horizontal grid inside the "deckWorkspaceUsers"
                        // workspace of the view.
                        itemSelectorWorkItem.Run(workspaceUsers, options, "Torderel.Framework.MicroParts.ItemSelector.ItemSelectorHorizontalGridSmartPart");
                    }

                // save stemple as workitem state
                State["PeldeRel.Configuration.StempelEditData"] = stempel;

                // Show SmartPart inside a workspace.
                if (shellWorkspace != null && smartPart != null)
                    shellWorkspace.Show(smartPart);
            }
        }

        /// <summary>
        /// Override of the inherited OnActivated method to provide this workitem's ActionContextWorkitem as context.
        /// </summary>
        protected override void OnActivated()
        {
            // Publishes the shared action context so that listeners can attach context-specific
            // actions while this dialog is active.
            using (DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Tracing, OpCodes.KonfigToolWorkflowModule.StempelverwaltungNewEditWorkItem, "OnActivated", "PeldeRel.Configuration", this))
            {
                // Call inherited member logic.
                base.OnActivated();

                // An activation event is published internally by calling an EventHandler property of this work item.
                // This event contains the SmartParts managed by this work item so that other work items within the
                // EventBroker can take specific actions (like adding menus and toolbars that are specific for their
                // types as well as provide change detection information.
                if (ActivateActionContext != null)
                    ActivateActionContext(this, new ActionContextEventArgs(actionContext, true, true));

            }
        }

        /// <summary>
        /// Override of the inherited OnDeactivated method for publishing a deactivation event for this work item.
        /// </summary>
        protected override void OnDeactivated()
        {
            // Publishes the same context on deactivation so that listeners can withdraw what they
            // attached in OnActivated.
            using (DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Tracing, OpCodes.KonfigToolWorkflowModule.StempelverwaltungNewEditWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
            {
                // Call inherited member logic.
                base.OnDeactivated();

                // A deactivation event is published internally by calling an EventHandler property of this work item.
                // This event contains the SmartParts managed by this work item so that other work items within the
                // EventBroker can take specific actions (like remove menus and toolbars that are specific for their
                // types as well as stop change detection).
                if (DeactivateActionContext != null)
                    DeactivateActionContext(this, new ActionContextEventArgs(actionContext, true, true));

            }
        }

        /// <summary>
        /// Override of the inherited OnTerminating method for termination activities used to publish a remove event
        /// for this work item. After the termination activities this work item ceases to exists within its work item
        /// hierarchy (if any).
        /// </summary>
        protected override void OnTerminating(System.ComponentModel.CancelEventArgs args)
        {
            // Publishes the removal of the context after the base termination logic has run.
            using (DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Tracing, OpCodes.KonfigToolWorkflowModule.StempelverwaltungNewEditWorkItem, "OnTerminating", "PeldeRel.Configuration", this))
            {
                // Call inherited member logic.
                base.OnTerminating(args);

                // A remove event is published internally by calling an EventHandler property of this work item.
                // This event contains the SmartParts managed by this work item so that other work items within the
                // EventBroker can react to this fact by taking custom termination activities (like create menus and
                // toolbars that are specific for their types as well as removal of existing ones).
                if (RemoveActionContext != null)
                    RemoveActionContext(this, new ActionContextEventArgs(actionContext, true, true));

            }
        }

        /// <summary>
        /// Shell workspace close handling to determine if the embedded SmartPart has been closed and terminate this work item.
        /// </summary>
        private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            using (DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Tracing, OpCodes.KonfigToolWorkflowModule.StempelverwaltungNewEditWorkItem, "ShellWorkspaceSmartPartClosing", "PeldeRel.Configuration", this))
            {
                // The workspace raises this for any hosted smart part; only this work item's own
                // view may trigger termination.
                if (e.SmartPart != ((IWindow)smartPart).PlatformObject)
                    return;

                // Check if already terminated by a button click to prevent repeated termination
                if (Status == WorkItemStatus.Terminated)
                    return;

                // SmartPart within shell workspace was closed (maybe by the user) so terminate this work item.
                // By terminating this work item we also force all other work items at a lower level in the
                // work item containment hierarchy to terminate (top down hierarchical termination order).
                Terminate();

            }
        }

        /// <summary>
        /// Save working entry
        /// </summary>
        public void SaveEntry()
        {
            // Reads the stamp back from State rather than from the field; the view edits this
            // object. If the entry is missing or not a Stempel, nothing is saved and the dialog
            // stays open.
            var entryToSave = State["PeldeRel.Configuration.StempelEditData"] as Stempel;
            if (entryToSave != null)
            {
                // selected users are not stored as an option-parameter yet
                if (entryToSave.Gueltigkeit == 1)
                {
                    // Only items whose Data is an IDmsUser contribute an id. Example: an assigned
                    // list with users 3 and 7 yields the ids 3 and 7.
                    foreach (var item in itemSelectorWorkItem.DataItem.DataProvider.TargetItems)
                        if (item.Data is IDmsUser)
                            userTargetList.Add(((IDmsUser) item.Data).Id);
                        
                    // From here on the stamp's UserIds refers to the userTargetList field itself.
                    entryToSave.UserIds = userTargetList;
                }

                if (addingMode)
                {
                    // A stamp created in OnRunStarted is inserted as a new entry.
                    Services.Get<IDmsDataManger>().AddStempel(entryToSave);
                }
                else
                {
                    // A stamp passed to the constructor is updated in place. After either call,
                    // the stamp settings files are rewritten from the database and the dialog
                    // terminates.
                    Services.Get<IDmsDataManger>().EditStempel(entryToSave);
                }

                // update ini files
                Services.Get<ISaperionAccessController>().WriteStampsFromDbToInis();

                // close dialog
                Terminate();
            }
        }
    }
}
