/*
 * Builds and runs the main page of the settings tool. When the work item starts, it creates an
 * action context and shows the main view. It then fills a navigation tree whose entries depend on
 * installed components, authorization checks, group membership, install scenario and the Word
 * registry entry, and opens the first page. Clicking a tree entry creates or reactivates a child
 * work item named by the entry's data, and passes it the configuration workspace and a string
 * through dependencies registered only for that moment. SaveSettings later walks those child work
 * items, saves each, and closes the shell when no failure was recorded, while OnInitialized and
 * OnTerminated keep this instance registered as IContentManager.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Services;
using PeldeRel.Configuration.Workflow.OfficeIntegration;
using Torderel.Framework;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Environment;
using Torderel.Framework.EventModel;
using Torderel.Framework.MicroParts.ItemExplorer;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.CommandBars;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.Security;
using Torderel.Framework.Security.Authorization;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Controls.ExtendedControls;
using Microsoft.Win32;

namespace PeldeRel.Configuration.Workflow
{
    /// <summary>
    /// Workitem that will be executed when the 'contentworkspace' has been activated
    /// </summary>
    internal sealed class ContentWorkItem : UIWorkItem, IContentManager
    {
        /// <summary>
        /// Running SmartPart
        /// </summary>
        private ISmartPart runningSmartPart;

        /// <summary>
        /// Shell workspace. Powers the start page and user interface.
        /// </summary>
        private readonly IShellWorkspace shellWorkspace;

        /// <summary>
        /// SmartPart manager. Coordinates the initializition of activation of SmartParts
        /// </summary>
        private readonly ISmartPartManager smartPartManager;

        /// <summary>
        /// ResourceDataManager (KeywordHandler, ...)
        /// </summary>
        private IResourceDataManager resourceDataManager;

        /// <summary>
        /// ItemExplorerWorkItem for execution
        /// </summary>
        private IItemExplorerWorkItem itemExplorerWorkItem;

        /// <summary>
        /// Key used for multiple instances of the start smart part.
        /// </summary>
        private readonly string startPageSmartPartKey = Guid.NewGuid().ToString();

        /// <summary>
        ///  Verantwortlich zum Erstellen der der Workitems
        /// </summary>
        private readonly IWorkItemManager workItemManager;

        /// <summary>
        /// Created in OnRunStarted and sent with every ActivateActionContext and
        /// DeactivateActionContext publication, so the same context object is switched on and off
        /// for the whole life of this work item.
        /// </summary>
        private MainActionContext actionContext;
        /// <summary>
        /// Cache for the authorization service; read only through AuthorizationService, which
        /// fetches it from Services on first use.
        /// </summary>
        private IAuthorizationService authorizationService;
        /// <summary>
        /// Overwritten by each IsNukoAdmin call with the current thread principal cast to
        /// NukoPrincipal, or with null when the principal is of another type.
        /// </summary>
        private NukoPrincipal nukoPrincipal;
        /// <summary>
        /// Overwritten with Thread.CurrentPrincipal by IsFunctionAllowed and IsNukoAdmin, so it
        /// holds whatever principal the most recent check saw.
        /// </summary>
        private IPrincipal currentPrincipal;
        /// <summary>
        /// Latch for OnBeforeContextMenuShowing: false until RemoveContextMenuEntries reports a
        /// command bar host, then true, after which the check is not repeated.
        /// </summary>
        private bool contextMenuInitialized;

        /// <summary>
        /// Dependencies are supplied by the object builder; only the Shell of the shell work item
        /// is kept, because the start view is shown there at the end of OnRunStarted.
        /// </summary>
        [InjectionConstructor]
        public ContentWorkItem(
            [ServiceDependency] IShellWorkItem shellWorkItem,
            [ServiceDependency] ISmartPartManager smartPartManager,
            [ServiceDependency] IWorkItemManager workItemManager)
        {
            this.shellWorkspace = shellWorkItem.Shell;
            this.smartPartManager = smartPartManager;
            this.workItemManager = workItemManager;
        }

        /// <summary>
        /// Event ActivateActionContext in order to register the action context
        /// </summary>
        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        /// <summary>
        /// Event DeactivateActionContext
        /// </summary>
        [EventPublication("topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

        /// <summary>
        /// Event OnBeforeContextMenuShowing to initialize the
        /// contextmenu once
        /// </summary>
        /// <param name="sender"> EventHandler sender object</param>
        /// <param name="e">ContextMenu EventArgs</param>
        [EventSubscription("topic://Torderel.Framework.PresentationModel/CommandBars/BeforeContextMenuShowing")]
        public void OnBeforeContextMenuShowing(Object sender, DataEventArgs<ICommandBarControlTemplate> e)
        {
            // Initialize ContextMenu only once
            if (!this.contextMenuInitialized)
            {
                // The return value becomes the flag, so while the explorer has no command bar host
                // the check runs again on every context menu showing; once a host exists it never
                // runs again. itemExplorerWorkItem is the one fetched in OnRunStarted.
                this.contextMenuInitialized = this.RemoveContextMenuEntries(this.itemExplorerWorkItem);
            }
        }

        #region Properties
        /// <summary>
        /// Fetched from Services on first access and cached in the field; the ?? assignment keeps
        /// the first non-null result, and a null result is looked up again on the next access.
        /// </summary>
        public IResourceDataManager ResourceDataManager => 
            this.resourceDataManager ?? (this.resourceDataManager = this.Services.Get<IResourceDataManager>());

        /// <summary>
        /// Same lazy lookup as ResourceDataManager; IsFunctionAllowed reads it twice per call, and
        /// the service is resolved from Services only until a non-null instance has been cached.
        /// </summary>
        private IAuthorizationService AuthorizationService => 
            this.authorizationService ?? (this.authorizationService = this.Services.Get<IAuthorizationService>());
        #endregion

        #region Control Flow

        /// <summary>
        /// Überschriebene Mehode der Basisklasse
        /// </summary>
        protected override void OnInitialized()
        {
            using (DmsRecorder.RecordScope(Reasons.Start, OpCodes.KonfigToolWorkflowModule.ContentWorkItem, nameof(OnInitialized), "PeldeRel.Configuration", this))
            {
                // The base initialization runs first; afterwards this instance is registered as
                // the IContentManager dependency, so code resolving that interface gets this work
                // item until OnTerminated removes the registration.
                base.OnInitialized();

                //Registrierung des ContentManagers
                this.Services.RegisterDependency(typeof(IContentManager), this);
            }
        }

        /// <summary>
        /// Überschriebene Methode der Basisklasse
        /// </summary>
        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Start, OpCodes.KonfigToolWorkflowModule.ContentWorkItem, nameof(OnActivated), "PeldeRel.Configuration", this))
            {
                base.OnActivated();
                // Publishes the context created in OnRunStarted on the ActivateActionContext topic
                // each time this work item becomes active.
                this.ActivateActionContext?.Invoke(this, new ActionContextEventArgs(this.actionContext));
            }
        }

        /// <summary>
        /// Überschriebene Methode der Basisklasse
        /// </summary>
        protected override void OnDeactivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Start, OpCodes.KonfigToolWorkflowModule.ContentWorkItem, nameof(OnDeactivated), "PeldeRel.Configuration", this))
            {
                base.OnDeactivated();
                // Publishes the same context on the deactivation topic; the two true flags are
                // handed to ActionContextEventArgs as they stand.
                this.DeactivateActionContext?.Invoke(this, new ActionContextEventArgs(this.actionContext, true, true));
            }
        }

        /// <summary>
        /// Überschriebene Methode der Basisklasse
        /// </summary>
        protected override void OnTerminated()
        {
            using (DmsRecorder.RecordScope(Reasons.Start, OpCodes.KonfigToolWorkflowModule.ContentWorkItem, nameof(OnTerminated), "PeldeRel.Configuration", this))
            {
                // The key uses the same interface type with a null name, matching the registration
                // made in OnInitialized; it is removed before base termination, so the
                // registration ends before the rest of the work item is torn down.
                this.Services.UnregisterDependency(new DependencyResolutionLocatorKey(typeof(IContentManager), null));
                base.OnTerminated();
            }
        }

        /// <summary>
        /// Überschriebene Methode der Basisklasse. Wird nachdem initializieren ausgeführt
        /// </summary>
        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.Start, OpCodes.KonfigToolWorkflowModule.ContentWorkItem, nameof(OnRunStarted), "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();
                // The context is added to this work item's Items, so it lives as long as the work
                // item and exists before the tree, the mouse handler or activation can publish it.
                this.actionContext = base.Items.AddNew<MainActionContext>();

                //Smartpart
                this.runningSmartPart = this.smartPartManager.AddNewSmartPart(this.startPageSmartPartKey, "PeldeRel.Configuration.Presentation.MainView", this);

                //Navigationsbaum
                IWorkspace deckWorkspace = this.Workspaces.Get("deckWorkspaceItemExplorer");

                //ItemExplorer
                this.itemExplorerWorkItem = this.workItemManager.GetWorkItem(this, typeof(IItemExplorerWorkItem)) as IItemExplorerWorkItem;
                // BuildItemExplorer calls AddItem and RemoveItem on itemExplorerWorkItem, so the
                // lookup of that work item must come before this call.
                HierarchicalCollection newExplorerItems = this.BuildItemExplorer();

                if (this.itemExplorerWorkItem != null)
                {
                    // The built tree replaces whatever items the explorer's data provider held
                    // before, so the explorer shows only the entries chosen in BuildItemExplorer.
                    this.itemExplorerWorkItem.DataItem.DataProvider.ReplaceExplorerItems(newExplorerItems);
                    // The handler is attached before the first child is executed below, so that
                    // automatic selection already opens its settings page through
                    // CollectionNodeExecute.
                    newExplorerItems.NodeExecute += this.CollectionNodeExecute;

                    if (deckWorkspace != null)
                    {
                        // The cast gives null for any other tree control; then single-click
                        // execution and the mouse handler are not set up, but the explorer still
                        // runs.
                        ExtendedTree tree = this.itemExplorerWorkItem.ItemExplorerSmartPart.ExplorerTree as ExtendedTree;
                        if (tree != null)
                        {
                            // Set so that one click executes a node, which reaches
                            // CollectionNodeExecute through the NodeExecute subscription above.
                            tree.SingleClickExecution = true;
                            // Each mouse-down on the tree republishes the action context; see
                            // ExtendedTreeMouseDown.
                            tree.MouseDown += this.ExtendedTreeMouseDown;
                        }

                        // Show the explorer
                        this.itemExplorerWorkItem.Run(deckWorkspace);

                        // Expand and select the first item
                        if (this.itemExplorerWorkItem.DataItem.DataProvider.ExplorerItems != null
                            && this.itemExplorerWorkItem.DataItem.DataProvider.ExplorerItems.Count > 0
                            && this.itemExplorerWorkItem.DataItem.DataProvider.ExplorerItems[0].Children.Count > 0)
                        {
                            // ExplorerItems[0] is the first top-level folder. When the Allgemein
                            // folder kept at least one page, its first page opens, for example
                            // Ablagestruktur. When that folder was removed as empty, index 0 is
                            // the Arbeitsplatz Integration folder and DMS Desktopbenachrichtigung
                            // opens instead.
                            this.itemExplorerWorkItem.DataItem.DataProvider.ExplorerItems[0].Children[0].Selected = true;
                            // Execute triggers the node execution handled by
                            // CollectionNodeExecute, which creates and runs the work item of that
                            // page inside deckWorkspaceConfiguration.
                            this.itemExplorerWorkItem.DataItem.DataProvider.ExplorerItems[0].Children[0].Execute();
                        }
                    }
                }

                // Smartpart initialisieren
                this.shellWorkspace.Show(this.runningSmartPart);
            }
        }

        /// <summary>
        /// Publishes the main action context again on every mouse press in the tree, so clicking
        /// the tree makes this work item's context active again even if another context was
        /// activated in the meantime.
        /// </summary>
        private void ExtendedTreeMouseDown(object sender, MouseEventArgs e)
        {
            this.ActivateActionContext?.Invoke(this, new ActionContextEventArgs(this.actionContext));
        }

        /// <summary>
        /// Methode, die ausgeführt wird, wenn ein Eintrag im Nagivationsbaum angeklickt wird
        /// starten der View in einen hochgeladenen WorkItem fuer den zulässigen View
        /// </summary>
        /// <param name="sender"> EventHandler sender object</param>
        /// <param name="e">CollectionItemExecuteEventArgs</param>
        private void CollectionNodeExecute(object sender, CollectionItemExecuteEventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.Start, OpCodes.KonfigToolWorkflowModule.ContentWorkItem, nameof(CollectionNodeExecute), "PeldeRel.Configuration", this))
            {
                //Anwendernavigationsbereich
                if (e.Item != null && e.Item.Data != null)
                {
                    // Folder nodes carry null Data and are stopped by the check above, so only
                    // page nodes reach this point.
                    IWorkspace workspaceSettingDesk = this.Workspaces.Get("deckWorkspaceConfiguration");

                    // Each page node carries exactly one pair. Its key is the type catalog name of
                    // the work item to run. Its value is a string handed to that work item: a view
                    // name, an Office application name or empty. Data of another type, or a
                    // dictionary with zero or several pairs, does nothing.
                    KeyValueDictionary<string, string> dictionary = e.Item.Data as KeyValueDictionary<string, string>;

                    if (dictionary != null && dictionary.Count == 1)
                    {
                        foreach (KeyValuePair<string, string> kvp in dictionary)
                        {
                            // The type catalog maps the key to a work item type. A name with no
                            // registration falls back to SettingsWorkItem: the key is registered
                            // for that type and looked up again, so later clicks find it directly.
                            Type t = this.Services.Get<ITypeCatalog>().GetRegisteredType(kvp.Key);
                            if (t == null)
                            {
                                // register SettingsWorkItem with GUID as key and exectute
                                this.Services.Get<ITypeCatalog>().Add(kvp.Key, typeof(SettingsWorkItem));
                                t = this.Services.Get<ITypeCatalog>().GetRegisteredType(kvp.Key);
                            }
                            // Both values are registered in this work item's Items under fixed
                            // names only around the creation or activation below, so a child built
                            // by AddNew can receive the target workspace and the value string as
                            // dependencies. Both registrations are removed right after.
                            DependencyResolutionLocatorKey workspaceDependency = this.Items.RegisterDependency(typeof(IWorkspace), "DependencyResolutionLocatorKey.deckWorkspaceConfiguration", workspaceSettingDesk);
                            DependencyResolutionLocatorKey settingsSmartPartKeyDependency = this.Items.RegisterDependency(typeof(string), "DependencyResolutionLocatorKey.SettingsSmartPartKey", kvp.Value);
                            // Children are keyed by key plus value. The four Office pages share
                            // OfficeIntegrationStandardWorkItem but differ in value, for example
                            // the type name followed by "Word" versus followed by "Excel", so each
                            // gets its own child work item. Pages with an empty value are keyed by
                            // the type name alone.
                            WorkItem workItem = this.WorkItems.Get(kvp.Key + kvp.Value);
                            if(workItem != null)
                            {
                                // A page that was opened before is only activated, so its existing
                                // work item, with its edits, stays in WorkItems for SaveSettings.
                                workItem.Activate();
                            }
                            else
                            {
                                // On the first click of a page, the child of the resolved type is
                                // created under the combined key and run.
                                this.WorkItems.AddNew(t, kvp.Key + kvp.Value).Run();
                            }
                            this.Items.UnregisterDependency(workspaceDependency);
                            this.Items.UnregisterDependency(settingsSmartPartKeyDependency);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Explorerbaum mit den gewünschten Elementen füllen
        /// </summary>
        private HierarchicalCollection BuildItemExplorer()
        {
            using (DmsRecorder.RecordScope(Reasons.Start, OpCodes.KonfigToolWorkflowModule.ContentWorkItem, nameof(BuildItemExplorer), "PeldeRel.Configuration", this))
            {
                // The result holds top-level folders, and pages go into a folder's Children. Every
                // page node's Data is a one-pair dictionary read by CollectionNodeExecute, and its
                // Hint names the view.
                HierarchicalCollection res = new HierarchicalCollection();
                var konfigNode = new HierarchicalCollectionItem(null)
                {
                    Data = null,
                    Presentation = new ItemExplorerBasePresentation
                    {
                        Text = "Allgemein",
                        Hint = "Allgemein",
                        Visible = true
                    },
                    IsFolder = true,
                    Expanded = true
                };
                // Allgemein is added first, so it becomes index 0 of the result, which
                // OnRunStarted uses when it opens the first page. It is removed again near the end
                // if no page was added to it.
                this.itemExplorerWorkItem.AddItem(konfigNode, res);

                // Every page gate below passes when component K0000128 is installed; otherwise it
                // asks for a role under component K0000150 or for the Nuko admin role. Because of
                // ||, no authorization request is made while K0000128 is installed.
                if (this.IsK0000128Installed() || this.IsFunctionAllowed("K0000150", "1000"))
                {
                    // IsBo is asked through a fresh Services lookup at every check; when it
                    // returns true, this page is left out.
                    if (!this.Services.Get<IDmsDataManger>().IsBo())
                    {
                        var settingsNode = new HierarchicalCollectionItem(null)
                        {
                            Data = new KeyValueDictionary<string, string> { { "PeldeRel.Configuration.Workflow.AblagestrukturWorkItem", string.Empty } },
                            Presentation = new ItemExplorerBasePresentation
                            {
                                Text = "Ablagestruktur",
                                Hint = "PeldeRel.Configuration.Presentation.AblagestrukturView",
                                Visible = true
                            },
                            IsFolder = false
                        };
                        this.itemExplorerWorkItem.AddItem(settingsNode, konfigNode.Children);
                    }
                }

                if (this.IsK0000128Installed() || this.IsFunctionAllowed("K0000150", "1001"))
                {
                    // Left out when IsUMarkt is true, that is for install scenario 5 or 8.
                    if (!this.IsUMarkt())
                    {
                        var keywordsNode = new HierarchicalCollectionItem(null)
                        {
                            Data = new KeyValueDictionary<string, string> { { "PeldeRel.Configuration.Workflow.VerschlagwortungskniggeWorkItem", string.Empty } },
                            Presentation =
                                new ItemExplorerBasePresentation
                                {
                                    Text = "Verschlagwortungs-Knigge",
                                    Hint = "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeView",
                                    Visible = true
                                },
                            IsFolder = false
                        };
                        this.itemExplorerWorkItem.AddItem(keywordsNode, konfigNode.Children);
                    }
                }

                // This gate uses the role of the current principal instead of a component right;
                // it decides the status, interface, copy, scenario and licence pages below.
                if (this.IsK0000128Installed() || this.IsNukoAdmin())
                {
                    if (!this.Services.Get<IDmsDataManger>().IsBo())
                    {
                        var documentStatusNode = new HierarchicalCollectionItem(null)
                        {
                            Data = new KeyValueDictionary<string, string> { { "PeldeRel.Configuration.Workflow.DokumentstatusWorkItem", "PeldeRel.Configuration.Presentation.DokumentstatusView" } },
                            Presentation =
                                new ItemExplorerBasePresentation
                                {
                                    Text = "Dokument-/Belegstatus",
                                    Hint = "PeldeRel.Configuration.Presentation.DokumentstatusView",
                                    Visible = true
                                },
                            IsFolder = false
                        };
                        this.itemExplorerWorkItem.AddItem(documentStatusNode, konfigNode.Children);
                    }

                    // Needs both conditions, not IsUMarkt and not IsBo. The local name repeats the
                    // status node's name only because each lives in its own block.
                    if (!this.IsUMarkt() && !this.Services.Get<IDmsDataManger>().IsBo())
                    {
                        var documentStatusNode = new HierarchicalCollectionItem(null)
                        {
                            Data = new KeyValueDictionary<string, string> { { "PeldeRel.Configuration.Workflow.PfbWorkItem", "PeldeRel.Configuration.Presentation.PfbView" } },
                            Presentation =
                                new ItemExplorerBasePresentation
                                {
                                    Text = "Schnittstelle Post, Fristen und Bescheide",
                                    Hint = "PeldeRel.Configuration.Presentation.PfbView",
                                    Visible = true
                                },
                            IsFolder = false
                        };
                        this.itemExplorerWorkItem.AddItem(documentStatusNode, konfigNode.Children);
                    }
                }

                if (this.IsK0000128Installed() || this.IsFunctionAllowed("K0000150", "1002"))
                {
                    if (!this.Services.Get<IDmsDataManger>().IsBo())
                    {
                        var stempelverwaltungNode = new HierarchicalCollectionItem(null)
                        {
                            Data = new KeyValueDictionary<string, string> { { "PeldeRel.Configuration.Workflow.StempelverwaltungWorkItem", "PeldeRel.Configuration.Presentation.StempelverwaltungView" } },
                            Presentation =
                                new ItemExplorerBasePresentation
                                {
                                    Text = "Stempelverwaltung",
                                    Hint = "PeldeRel.Configuration.Presentation.StempelverwaltungView",
                                    Visible = true
                                },
                            IsFolder = false
                        };
                        this.itemExplorerWorkItem.AddItem(stempelverwaltungNode, konfigNode.Children);
                    }
                }

                // Same gate as the status page; within it, only the copy page also depends on
                // IsBo.
                if (this.IsK0000128Installed() || this.IsNukoAdmin())
                {
                    if (!this.Services.Get<IDmsDataManger>().IsBo())
                    {
                        var dokumenteKopierenView = new HierarchicalCollectionItem(null)
                        {
                            Data = new KeyValueDictionary<string, string> { { "PeldeRel.Configuration.Workflow.DokumenteKopierenWorkItem", "PeldeRel.Configuration.Presentation.DokumenteKopierenView" } },
                            Presentation =
                                new ItemExplorerBasePresentation
                                {
                                    Text = "Dokumente kopieren",
                                    Hint = "PeldeRel.Configuration.Presentation.DokumenteKopierenView",
                                    Visible = true
                                },
                            IsFolder = false
                        };
                        this.itemExplorerWorkItem.AddItem(dokumenteKopierenView, konfigNode.Children);
                    }

                    // Szenarioeinstellungen and Lizenzschlüssel are added whenever the gate above
                    // passes, regardless of IsBo.
                    var settingsNode = new HierarchicalCollectionItem(null)
                    {
                        Data = new KeyValueDictionary<string, string> { { "PeldeRel.Configuration.Workflow.SzenarioeinstellungenWorkItem", "PeldeRel.Configuration.Presentation.SzenariokonfigurationView" } },
                        Presentation =
                            new ItemExplorerBasePresentation
                            {
                                Text = "Szenarioeinstellungen",
                                Hint = "PeldeRel.Configuration.Presentation.SzenariokonfigurationView",
                                Visible = true
                            },
                        IsFolder = false
                    };
                    this.itemExplorerWorkItem.AddItem(settingsNode, konfigNode.Children);

                    var licenceKeyView = new HierarchicalCollectionItem(null)
                    {
                        Data = new KeyValueDictionary<string, string> { { "PeldeRel.Configuration.Workflow.LizenzschluesselWorkItem", "PeldeRel.Configuration.Presentation.LizenzschluesselView" } },
                        Presentation =
                            new ItemExplorerBasePresentation
                            {
                                Text = "Lizenzschlüssel",
                                Hint = "PeldeRel.Configuration.Presentation.LizenzschluesselView",
                                Visible = true
                            },
                        IsFolder = false
                    };
                    this.itemExplorerWorkItem.AddItem(licenceKeyView, konfigNode.Children);
                }

                // Membership in either group is enough; the install scenario is only read when one
                // of the checks passes.
                if (this.Services.Get<ISaperionAccessController>().IsCurrentUserMemberOfAdminGroup() || this.Services.Get<ISaperionAccessController>().IsCurrentUserMemberOfKanzleileitungGroup())
                {
                    var instSzenario = this.Services.Get<IDmsDataManger>().GetInstallSzenario();
                    // Only install scenarios 1 and 2 show this page; any other value leaves it
                    // out.
                    if (instSzenario == 1 || instSzenario == 2)
                    {
                        var noteProgramChangeView = new HierarchicalCollectionItem(null)
                        {
                            Data = new KeyValueDictionary<string, string> { { "PeldeRel.Configuration.Workflow.NoteProgramChangeWorkItem", "PeldeRel.Configuration.Presentation.NoteProgramChangeView" } }, 
                            Presentation =
                                new ItemExplorerBasePresentation
                                    {
                                        Text = "Hinweis zum Programmwechsel",
                                        Hint = "PeldeRel.Configuration.Presentation.NoteProgramChangeView",
		                                Visible = true
                                    },
                                IsFolder = false
                        };
                        this.itemExplorerWorkItem.AddItem(noteProgramChangeView, konfigNode.Children);
                    }
                }

                // An Allgemein folder without pages is dropped so no empty folder is shown; the
                // Arbeitsplatz Integration folder below then takes index 0.
                if (konfigNode.Children.Count == 0)
                {
                    this.itemExplorerWorkItem.RemoveItem(konfigNode);
                }

                var arbeitsplatzIntegrationNode = new HierarchicalCollectionItem(null)
                {
                    Data = null,
                    Presentation = new ItemExplorerBasePresentation
                    {
                        Text = "Arbeitsplatz Integration",
                        Hint = "Dap",
                        Visible = true
                    },
                    IsFolder = true,
                    Expanded = true
                };
                // This folder and its notification page are always added, so the tree is never
                // empty and OnRunStarted always finds a first page to open.
                this.itemExplorerWorkItem.AddItem(arbeitsplatzIntegrationNode, res);

                var desktopbenachrichtigungView = new HierarchicalCollectionItem(null)
                {
                    Data = new KeyValueDictionary<string, string> { { "PeldeRel.Configuration.Workflow.DesktopbenachrichtigungWorkItem", "PeldeRel.Configuration.Presentation.DesktopbenachrichtigungView" } },
                    Presentation =
                        new ItemExplorerBasePresentation
                        {
                            Text = "DMS Desktopbenachrichtigung",
                            Hint = "PeldeRel.Configuration.Presentation.DesktopbenachrichtigungView",
                            Visible = true
                        },
                    IsFolder = false
                };
                this.itemExplorerWorkItem.AddItem(desktopbenachrichtigungView, arbeitsplatzIntegrationNode.Children);

                // Both conditions are needed. A user outside the admin group gets the Hinweis page
                // even with a supported Word version, and an admin gets it whenever the registry
                // check fails.
                if (this.IsOfficeVersionSupported() && this.Services.Get<ISaperionAccessController>().IsCurrentUserMemberOfAdminGroup())
                {
                    var officeIntegrationNode = new HierarchicalCollectionItem(null)
                    {
                        Data = null,
                        Presentation = new ItemExplorerBasePresentation
                        {
                            Text = "Office Integration",
                            Hint = "Office Integration",
                            Visible = true
                        },
                        IsFolder = true,
                        Expanded = true
                    };
                    this.itemExplorerWorkItem.AddItem(officeIntegrationNode, res);

                    // All four Office pages use the same work item key and pass the application
                    // name as the value; CollectionNodeExecute combines both into a separate child
                    // key per application.
                    var officeIntegrationStandardViewWord = new HierarchicalCollectionItem(null)
                    {
                        Data = new KeyValueDictionary<string, string> { { "PeldeRel.Configuration.Workflow.OfficeIntegrationStandardWorkItem", OiApplication.Word.ToString() } },
                        Presentation =
                            new ItemExplorerBasePresentation
                            {
                                Text = "Word",
                                Hint = "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardView",
                                Visible = true
                            },
                        IsFolder = false
                    };
                    this.itemExplorerWorkItem.AddItem(officeIntegrationStandardViewWord, officeIntegrationNode.Children);

                    var officeIntegrationStandardViewExcel = new HierarchicalCollectionItem(null)
                    {
                        Data = new KeyValueDictionary<string, string> { { "PeldeRel.Configuration.Workflow.OfficeIntegrationStandardWorkItem", OiApplication.Excel.ToString() } }, 
                        Presentation =
                            new ItemExplorerBasePresentation
                            {
                                Text = "Excel",
                                Hint = "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardView",
                                Visible = true
                            },
                        IsFolder = false
                    };
                    this.itemExplorerWorkItem.AddItem(officeIntegrationStandardViewExcel, officeIntegrationNode.Children);

                    var officeIntegrationStandardViewPPT = new HierarchicalCollectionItem(null)
                    {
                        Data = new KeyValueDictionary<string, string> { { "PeldeRel.Configuration.Workflow.OfficeIntegrationStandardWorkItem", OiApplication.PowerPoint.ToString() } },
                        Presentation =
                            new ItemExplorerBasePresentation()
                            {
                                Text = "PowerPoint",
                                Hint = "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardView",
                                Visible = true
                            },
                        IsFolder = false
                    };
                    this.itemExplorerWorkItem.AddItem(officeIntegrationStandardViewPPT, officeIntegrationNode.Children);

                    var officeIntegrationStandardViewOutlook = new HierarchicalCollectionItem(null)
                    {
                        Data = new KeyValueDictionary<string, string> { { "PeldeRel.Configuration.Workflow.OfficeIntegrationStandardWorkItem", OiApplication.Outlook.ToString() } },
                        Presentation =
                            new ItemExplorerBasePresentation
                            {
                                Text = "Outlook",
                                Hint = "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardView",
                                Visible = true
                            },
                        IsFolder = false
                    };
                    this.itemExplorerWorkItem.AddItem(officeIntegrationStandardViewOutlook, officeIntegrationNode.Children);
                }
                else
                {
                    // The folder has the same text as in the branch above, so the tree always
                    // shows one Office Integration folder, here holding a single notice page.
                    var officeIntegrationNode = new HierarchicalCollectionItem(null)
                    {
                        Data = null,
                        Presentation = new ItemExplorerBasePresentation
                        {
                            Text = "Office Integration",
                            Hint = "Office Integration",
                            Visible = true
                        },
                        IsFolder = true,
                        Expanded = true
                    };
                    this.itemExplorerWorkItem.AddItem(officeIntegrationNode, res);

                    var officeIntegrationNotSupportedView = new HierarchicalCollectionItem(null)
                    {
                        Data = new KeyValueDictionary<string, string> { { "PeldeRel.Configuration.Workflow.OfficeIntegrationNotSupportedWorkItem", "PeldeRel.Configuration.Presentation.OfficeIntegrationNotSupportedView" } },
                        Presentation =
                            new ItemExplorerBasePresentation
                            {
                                Text = "Hinweis",
                                Hint = "PeldeRel.Configuration.Presentation.OfficeIntegrationNotSupportedView",
                                Visible = true
                            },
                        IsFolder = false
                    };
                    this.itemExplorerWorkItem.AddItem(officeIntegrationNotSupportedView, officeIntegrationNode.Children);
                }

                // Top-level order: Allgemein when it has pages, then Arbeitsplatz Integration,
                // then Office Integration.
                return res;
            }
        }

        /// <summary>
        /// checks for component id and role
        /// </summary>
        /// <param name="componentId">string</param>
        /// <param name="role">string</param>
        /// <returns>true/false</returns>
        private bool IsFunctionAllowed(string componentId, string role)
        {
            using (IRecorderScope recorder = DmsRecorder.RecordScope(Reasons.Start, OpCodes.KonfigToolWorkflowModule.ContentWorkItem, nameof(IsFunctionAllowed), "PeldeRel.Configuration", this))
            {
                this.currentPrincipal = Thread.CurrentPrincipal;
                // The resource URI is generated from role and component id and wrapped into a
                // non-ordinal resource request; IsAllowed then answers for the current user. For
                // example, the Ablagestruktur gate asks for component "K0000150" with role "1000".
                var componentRightsValue = ResourceInfo.CreateResourceInfoForNonOrdinalResourceRequest(componentId, this.AuthorizationService.GenerateResourceUriFromRole(role, componentId), false);
                bool result = this.AuthorizationService.IsAllowed(componentRightsValue);
                // Component, role and result are written to the recorder scope, so every rights
                // decision made while building the tree can be traced.
                recorder.RecordInformation($"componentId: {componentId}; role: {role}; value = {result}");
                return result;
            }
        }

        private bool IsK0000128Installed()
        {
            using (DmsRecorder.RecordScope(Reasons.Start, OpCodes.KonfigToolWorkflowModule.ContentWorkItem, nameof(IsK0000128Installed), "PeldeRel.Configuration", this))
            {
                // Looks up component "K0000128" in the environment manager and asks whether its
                // installation succeeded; a component that is not registered counts as not
                // installed. Nothing is cached, so every gate queries again.
                var component = this.Services.Get<IEnvironmentManager>().GetComponent("K0000128");
                return component != null && component.IsSuccessfullyInstalled();
            }
        }

        /// <summary>
        /// checks users role NukoBuiltInRole.GroupAdministrator and NukoBuiltInRole.All
        /// </summary>
        private bool IsNukoAdmin()
        {
            using (DmsRecorder.RecordScope(Reasons.Start, OpCodes.KonfigToolWorkflowModule.ContentWorkItem, nameof(IsNukoAdmin), "PeldeRel.Configuration", this))
            {
                this.currentPrincipal = Thread.CurrentPrincipal;
                // The as cast gives null for a principal of any other type, which leads to false.
                this.nukoPrincipal = this.currentPrincipal as NukoPrincipal;
                if (this.nukoPrincipal != null)
                {
                    // Either of the two built-in roles counts; every other role gives false.
                    if (this.nukoPrincipal.Identity.UserRole == NukoBuiltInRole.GroupAdministrator || this.nukoPrincipal.Identity.UserRole == NukoBuiltInRole.All)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Function to check if current scenario is UMarkt
        /// </summary>
        private bool IsUMarkt()
        {
            // A missing data manager gives false, so pages that exclude IsUMarkt are then shown.
            IDmsDataManger mdm = Services.Get<IDmsDataManger>();

            if (mdm != null)
            {
                int szenario = mdm.GetInstallSzenario();
                // Only scenarios 5 and 8 count; every other value gives false.
                if (szenario == 5 || szenario == 8)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks if officeversion is supported
        /// </summary>
        /// <returns>true, if supported</returns>
        private bool IsOfficeVersionSupported()
        {
            const string regPath = @"HKEY_CLASSES_ROOT";
            const string sub = @"Word.Application\CurVer";

            // Registry.GetValue returns null when the key itself is missing, so ToString throws
            // NullReferenceException, caught below as false. When the key exists but has no
            // default value, string.Empty comes back; splitting it gives one part, which is also
            // false.
            try
            {
                // key contents something like: Word.Application.12
                string[] parts = Registry.GetValue(regPath + "\\" + sub, string.Empty, string.Empty).ToString().Split('.');

                //check it's a legal version
                int verNo;
                // Exactly three dot-separated parts with a numeric last part above 12 count as
                // supported. Example: "Word.Application.16" splits into "Word", "Application" and
                // "16", and 16 > 12 gives true. "Word.Application.12" or a value without a third
                // part gives false.
                if (parts.Length == 3 && int.TryParse(parts[2], out verNo) && verNo > 12) 
                {
                    return true;
                }

                return false;
            }
            catch (ArgumentException)
            {
                // Every registry or parse failure ends in false, so an unreadable entry leads
                // BuildItemExplorer to the notice page instead of the four application pages.
                return false;
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            catch (System.IO.IOException)
            {
                return false;
            }
            catch (NullReferenceException)
            {
                return false;
            }
        }

        /// <summary>
        /// Prüft, ob für den Explorerbaum ein CommandBarHost vorhanden ist
        /// </summary>
        /// <param name="workItem">ItemExplorerWorkItem</param>
        private bool RemoveContextMenuEntries(IItemExplorerWorkItem workItem)
        {
            // Only checks and returns true once the explorer smart part has a command bar host;
            // OnBeforeContextMenuShowing stores the result in contextMenuInitialized.
            bool isCommand = false;
            if (workItem.ItemExplorerSmartPart.ExplorerCommandBarHost != null)
            {
                isCommand = true;
            }

            return isCommand;
        }

        /// <summary>
        /// Saves every opened page and closes the shell when no failure was recorded. FindByType
        /// finds only child work items that exist, and those are created on the first click of a
        /// page, so pages that were never opened are not saved.
        /// </summary>
        public void SaveSettings()
        {
            using (DmsRecorder.RecordScope(Reasons.Start, OpCodes.KonfigToolWorkflowModule.ContentWorkItem, nameof(SaveSettings), "PeldeRel.Configuration", this))
            {
                bool hasFailed = false;

                // Einstellungen
                foreach (SettingsWorkItem settings in this.WorkItems.FindByType<SettingsWorkItem>())
                {
                    // hasFailed collects the return value of each SettingsWorkItem call, so after
                    // the loop it is true when any of them failed; with none open it stays false.
                    hasFailed |= settings.SaveSettings();
                }

                // Verschlagworteungsknigge
                foreach (VerschlagwortungskniggeWorkItem settings in this.WorkItems.FindByType<VerschlagwortungskniggeWorkItem>())
                {
                    // The results of these saves are not collected and do not affect closing.
                    settings.SaveSettings();
                }

                // Dokumentstatus
                foreach (DokumentstatusWorkItem settings in this.WorkItems.FindByType<DokumentstatusWorkItem>())
                {
                    settings.SaveSettings();
                }

                //office
                bool officeStatus = true;
                bool officeDeactivated = false;

                // officeDeactivated becomes true as soon as at least one Office page was opened;
                // officeStatus stays true only while every Office page saved succeeds.
                foreach (OfficeIntegrationStandardWorkItem officeSettings in this.WorkItems.FindByType<OfficeIntegrationStandardWorkItem>())
                {
                    officeStatus &= officeSettings.SaveSettings();
                    officeDeactivated = true;
                }

                // Example: Word and Excel pages are open, and Excel is saved last and returns
                // false; then message DMS90055 is shown and the shell stays open. With no Office
                // page opened, no message is shown.
                if (!officeStatus && officeDeactivated)
                {
                    hasFailed = true;
                    this.Services.Get<IMessageManager>().Show("DMS90055");
                }

                if (!hasFailed)
                {
                    // Closing happens only here, after every save; when a failure was recorded,
                    // the shell stays open with all page work items still in place.
                    this.Services.Get<IPresentationManager>(true).CloseShell(this.shellWorkspace);
                }
            }
        }

        /// <summary>
        /// Implementation of the interface IContentManager
        /// </summary>
        /// <param name="id">Id</param>
        public void DoSomething(string id)
        {
            //dummy methode
        }
        #endregion
    }
}
