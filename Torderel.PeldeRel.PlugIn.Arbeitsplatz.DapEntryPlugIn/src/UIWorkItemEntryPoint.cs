/*
 * Serves as the add-on's entry point in the workplace. The host passes prerequisite results to
 * Init, which sets lock flags. OnRequestExecuteKey turns a smart part's instance key and
 * properties into ø-separated command keys, and the host later hands these to Execute. For
 * quick-info commands, Execute either closes the docked window when a lock applies or starts a
 * quick-info work item. List-tab commands are checked, recorded in noticeList and CreatedMdiTabs,
 * and passed to a list executer. A login is ensured before any view opens, services are resolved
 * lazily and cached in fields, and on application close the pending-changes work item is
 * activated.
 */
using System.Collections.Generic;
using Torderel.Arbeitsplatz.Core.Business;
using Torderel.Arbeitsplatz.Core.Interface.PlugIns;
using Torderel.Arbeitsplatz.Core.Interface.Services.Business;
using Torderel.Arbeitsplatz.Core.PlugIns;
using Torderel.Arbeitsplatz.Core.Presentation;
using Torderel.Arbeitsplatz.Core.PlugInInterfaces;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
using Torderel.Arbeitsplatz.StyleManager.Base;
using Torderel.CommonResources;
using Torderel.PeldeRel.Business.Context;
using Torderel.PeldeRel.Interface.Business.Repository;
using Torderel.PeldeRel.Interface.Business.Search.WorkflowElements;
using Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntryPlugIn.Prerequisites;
using Torderel.PeldeRel.PlugIn.Arbeitsplatz.Navigation;
using Torderel.PeldeRel.PlugIn.Arbeitsplatz.Presentation;
using Torderel.PeldeRel.PlugIn.Arbeitsplatz.Tasks;
using Torderel.PeldeRel.PlugIn.Arbeitsplatz.Workflow;
using System;
using System.Linq;
using Torderel.Framework.Collections;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.FunctionBlockModel;
using Torderel.Framework.FunctionBlockModel.StateModel;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.WorkItemModel.ServiceModel;
using Torderel.Arbeitsplatz.Core.Interface.Services;

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntryPlugIn
{
    /// <summary>
    /// Keeps its lock flags and recorded commands per instance, so every check in Execute depends
    /// on what Init and earlier Execute calls left behind.
    /// </summary>
    public sealed class UIWorkItemEntryPoint : UIWorkItem, IUIWorkItemEntryPoint, ICheckAuthentication
    {
        /// <summary>
        /// Filled on the first read of NavigationTreeWorkItem, which also runs it, so read the
        /// property and not this field.
        /// </summary>
        private INavigationTreeWorkItem navigationTreeWorkItem;
        /// <summary>
        /// Resolved on first use in RemoveWindow from the root work item's services and kept
        /// afterwards.
        /// </summary>
        private IDockBarManager dockBarManager;
        /// <summary>
        /// Backing field of ContextManager; go through the property so the service is fetched when
        /// it is first needed.
        /// </summary>
        private IContextManager contextManager;
        
        /// <summary>
        /// Backing field of InstalledEnvironmentManager, cached after the first lookup.
        /// </summary>
        private IInstalledEnvironmentManager _enviromentManager;

        // Diese Variable prüft, ob das DAP bereits geladen wurde. Wenn ja, dann
        // wird es sofort angezeigt,
        // wenn nein, dann bei Initialized
        private bool dapAlreadyInitialized = false;
        /// <summary>
        /// Backing field of WorkItemManager, filled on first use.
        /// </summary>
        private IWorkItemManager _workItemManager;
        
        /// <summary>
        /// Maps a DMS context key to every filter key a list tab was opened with through CreateMdi;
        /// entries are appended without a duplicate check.
        /// </summary>
        private IDictionary<string, List<string>> _createdMdiTabs;

        /// <summary>
        /// Holds the full ø-separated list-tab commands that opened a new tab. IsMdiAlreadyStartet
        /// and GetFilterToMdiPage search it in insertion order, and entries are never removed.
        /// </summary>
        public IList<string> noticeList = new List<string>();


        #region Properties
        /// <summary>Property Überprüfung der Voraussetzungen</summary>
        /// <value> entsprechend dem Wert werden Kategorie und Schnellinfo gesperrt oder nicht</value>
        private bool LockKategorie { get; set; }

        /// <summary>
        /// Set by Init when a prerequisite fails; makes Execute close the document quick-info
        /// window and makes IsNaviAvailable return false.
        /// </summary>
        private bool LockSchnellinfoDokumente { get; set; }

        /// <summary>
        /// Set by any failed prerequisite that lists the Belege quick-info key among its function
        /// keys to lock.
        /// </summary>
        private bool LockSchnellinfoBelege { get; set; }

        /// <summary>
        /// Blocks the Lehrgang, Aktenzeichen, Person and Ereignis document quick infos in Execute.
        /// </summary>
        private bool LockKammernSchnellinfosInKategorie { get; set; }

        /// <summary>
        /// ContextManager
        /// </summary>
        private IContextManager ContextManager
        {
            get
            {
                // Resolves the service once and stores it, so later reads reuse the same instance.
                return contextManager
                       ?? (contextManager = Services.Get<IContextManager>());
            }
        }

        private IWorkItemManager WorkItemManager
        {
            get { return _workItemManager ?? (_workItemManager = Services.Get<IWorkItemManager>()); }
        }

        private INavigationTreeWorkItem NavigationTreeWorkItem
        {
            get
            {
                // The first read fetches the work item and calls Run on it, so the tree is started
                // once and later reads return the cached instance. This path uses a freshly
                // fetched work item manager, not the cached WorkItemManager.
                if (navigationTreeWorkItem == null)
                {
                    var workItemManager = Services.Get<IWorkItemManager>();
                    navigationTreeWorkItem = workItemManager.GetWorkItem<INavigationTreeWorkItem>(this);
                    navigationTreeWorkItem.Run();
                }

                return navigationTreeWorkItem;
            }
        }

        private IInstalledEnvironmentManager InstalledEnvironmentManager
        {
            get
            {
                // Looked up in the root work item's services rather than this work item's, then
                // cached.
                return _enviromentManager ??
                       (_enviromentManager = RootWorkItem.Services.Get<IInstalledEnvironmentManager>(true));
            }
        }

        private IDictionary<string, List<string>> CreatedMdiTabs
        {
            get
            {
                // Created on demand so CreateMdi always has a dictionary to add to.
                if (_createdMdiTabs == null)
                {
                    _createdMdiTabs = new Dictionary<String, List<string>>();
                }

                return _createdMdiTabs;
            }
        }

        #endregion
        #region EventHandling

        #region DAP events


        /// <summary>
        ///   Ruft eine Schnellstartsuche
        /// </summary>
        /// <param name="sender"> Sender. </param>
        /// <param name="args"> Argument </param>
        [EventSubscription("topic://Torderel.Arbeitsplatz/PlugIn/RequestExecuteKey")]
        public void OnRequestExecuteKey(object sender, RequestExecuteKeyEventArg e)
        {
            // Quick-info keys are matched ignoring case. The resulting key is the prefix, then the
            // FilterId value, then the archivTyp value, joined by ø, and it is set only when both
            // values are non-null. For example, 5 and Dokumente give …QuickInfoø5øDokumente, and
            // Execute later uses the last part of that key to choose its lock check.
            if (e.InstanceKey.StartsWith("Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKey.QuickInfo",
                                         StringComparison.OrdinalIgnoreCase))
            {
                ISmartPartBase SmartPart = (e.InstanceObject as ISmartPartBase);
                if (SmartPart != null)
                {
                    object filterId = SmartPart.PropertyRead("FilterId");
                    object archivTyp = SmartPart.PropertyRead("archivTyp");

                    if (archivTyp != null && filterId != null)
                    {
                        e.ExecuteKey = "Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKey.QuickInfo" + 'ø' +
                                       filterId + 'ø' + archivTyp;
                        e.DapEntry = "Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntry";
                    }
                }
            }

          
            else if (e.InstanceKey.StartsWith("Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKeys"))
            {
                // List-tab keys are matched case-sensitively here. The DAP entry is set even when
                // the instance object is not a smart part, while the execute key is built only for
                // a smart part.
                e.DapEntry = "Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntry";
                ISmartPartBase SmartPart = (e.InstanceObject as ISmartPartBase);
                if (SmartPart != null)
                {
                    object filterId = SmartPart.PropertyRead("FilterId");
                    object dmsContextId = SmartPart.PropertyRead("DmsContextId");
                    object indexTableName = SmartPart.PropertyRead("IndexTableName");


                    // The instance key must contain at least one ø; its second part becomes the
                    // fifth part of the execute key. For example, instance key …SmartPartKeysø1
                    // with FilterId 7, DmsContextId 12 and IndexTableName IDX gives
                    // …SmartPartKeys.MDITabø7ø12øIDXø1.
                    var splittedSmartPartInstanceKey = e.InstanceKey.Split('ø');

                    e.ExecuteKey = "Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKeys.MDITab" + 'ø' +
                                   filterId + 'ø' + dmsContextId + 'ø' + indexTableName +
                                   'ø' + splittedSmartPartInstanceKey[1];
                }
            }
        }

       

      

        /// <summary>
        /// Eventhandler: Anwendung wird beendet.
        /// Prüft, ob unerledigte Tätigkeiten vorliegen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("topic://Torderel.Arbeitsplatz/BeforeApplicationClosing")]
        public void BeforeApplicationClosing(object sender, EventArgs args)
        {
            ShowPendingChangesWhileClosingApplication();
        }

        

        private void ShowPendingChangesWhileClosingApplication()
        {
            using (Tracer.TraceMethod(Level.High, "Torderel.PeldeRel.PlugIn.Arbeitsplatz.DocumentsView", this))
            {
                // The work item is requested for the root work item, not this one. Only when the
                // manager returns one is its entry point activated to show the pending tasks.
                var pendingChangesWorkItem =
                    WorkItemManager.GetWorkItem<IPendingChangesWorkItem>(RootWorkItem);

                if (pendingChangesWorkItem != null)
                    // Dann muss der Tätigkeitenbearbeiter gestartet werden
                {
                    pendingChangesWorkItem.ActivateEntryPoint();
                }
            }
        }




        #endregion
        #region FunctionBlock-Events

        protected override void OnRunStarted()
        {
            // The base start runs first. Everything after it is wrapped so that a failure during
            // plug-in loading is only logged and does not stop the host.
            base.OnRunStarted();

            try
            {
                Tracer.Information("Torderel.PeldeRel.PlugIn.Arbeitsplatz.PlugIn", "Laden des PlugIns");

                var configManager = RootWorkItem.Services.Get<IConfigurationManager>();
                var configContext =
                    configManager.GetConfigurationContext("Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntry");
                var pluginManager = RootWorkItem.Services.Get<IPlugInManager>();
                // The business-logic component is loaded under this entry's configuration context,
                // and all loaded plug-ins are then activated. If either step throws, the tab event
                // subscriptions below are skipped.
                pluginManager.LoadPlugIn(configContext, "Torderel.PeldeRel.PlugIn.Arbeitsplatz.BusinessLogic.Component");
                pluginManager.ActivatePlugIns();



                var manager = Services.Get<ITabbedMdiManager>();
                manager.TabbedMdiForStartUpSelected += tabbedMdiManager_TabbedMdiForStartUpSelected;
                manager.BeforeTabbedMdiChanged += tabbedMdiManager_BeforeTabbedMdiChanged;
                manager.TabbedMdiChanged += tabbedMdiManager_TabbedMdiChanged;
            }
            catch (Exception ex)
            {
                Tracer.Error("Torderel.PeldeRel.PlugIn.Arbeitsplatz.PlugIn",
                             "Fehler beim Laden des PlugIns - 'protected override void OnRunStarted()': {0}", ex);
            }
        }

  

        private void tabbedMdiManager_TabbedMdiChanged(object sender, EventArgs e)
        {
        }

        private void tabbedMdiManager_BeforeTabbedMdiChanged(object sender, EventArgs e)
        {
        }

        private void tabbedMdiManager_TabbedMdiForStartUpSelected(object sender, DataEventArgs<string> e)
        {
        }


        #endregion



        #region Init-Methods

        

        public void Init(IList<Prerequisite> prerequisites)
        {
            // Must run before Execute or IsNaviAvailable, since the lock flags they read are only
            // set here.
            AllPrerequisitesFulfilled(prerequisites);
        }

        /// <summary>Kontrollvariablen für Pren.-Check auf true setzen</summary>
        /// <param name="prerequisites"></param>
        private void AllPrerequisitesFulfilled(IList<Prerequisite> prerequisites)
        {
            // Only LockKategorie is reset here. The other flags are never cleared, so a lock set
            // by an earlier call stays in effect.
            LockKategorie = false;
            foreach (var prerequisite in prerequisites)
            {
                // A failed active-DMS prerequisite locks the category lists and all quick infos.
                // The checks below are independent, so one prerequisite can hit several branches.
                if ((prerequisite is ActiveDMSPrerequisiteForBulkCheck) && (!prerequisite.IsFulfilled))
                {
                    LockKategorie = true;
                    LockSchnellinfoBelege = true;
                    LockSchnellinfoDokumente = true;
                    LockKammernSchnellinfosInKategorie = true;
                }
                if (prerequisite is NukoPrerequisiteForBulkCheck && (!prerequisite.IsFulfilled))
                {
                    // A failed Nuko prerequisite locks the document quick info only if it lists
                    // that function key.
                    var functionKeysToLockOnFailure = prerequisite.FunctionKeysToLockOnFailure;
                    foreach (var key in functionKeysToLockOnFailure)
                    {
                        if (key.Equals("Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.Dokumente"))
                        {
                            LockSchnellinfoDokumente = true;
                        }
                    }
                }
                // A failed prerequisite of any type locks Belege when it lists that key. For
                // example, a failed prerequisite with keys [QuickInfo.Belege] sets only
                // LockSchnellinfoBelege in this branch.
                if (!prerequisite.IsFulfilled)
                {
                    var functionKeysToLockOnFailure = prerequisite.FunctionKeysToLockOnFailure;
                    foreach (var key in functionKeysToLockOnFailure)
                    {
                        if (key.Equals("Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.Belege"))
                        {
                            LockSchnellinfoBelege = true;
                        }
                    }
                }
                // The Kammern prerequisite locks only the category-specific document quick infos,
                // leaving the plain Dokumente quick info open.
                if ((prerequisite is KammenSchnellInfoPrereqisiteForBulkCheck) && (!prerequisite.IsFulfilled))
                {
                    LockKammernSchnellinfosInKategorie = true;
                }
            }
        }

        #endregion Init-Methods


        #endregion IUIWorkItemEntryPoint

        public bool IsUserAuthenticated()
        {
            // Tries a login at most once. The flag is read again after UserLogin, so a login that
            // does not succeed returns false and callers stop without opening anything.
            if (ContextManager.IsUserAuthenticated == true)
            {
                return true;
            }

            ContextManager.UserLogin();

            if (ContextManager.IsUserAuthenticated == true)
            {
                return true;
            }

            return false;

        }

        [EventSubscription("topic://Torderel.Arbeitsplatz/Application/Initialized")]
        public void OnDapInitialized(object sender, EventArgs e)
        {
            // Only ever set to true; Execute hands the current value to each new quick-info work
            // item.
            dapAlreadyInitialized = true;
        }

        public void Execute(string command, object[] parameters)
        {
            try
            {
                #region Command 'Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKey.QuickInfo???'

                if (command.StartsWith("Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKey.QuickInfo",
                                       StringComparison.OrdinalIgnoreCase))
                {
                    // The last ø-part selects the quick info; for example, …QuickInfoø5øBelege
                    // gives Belege. Values not listed in the switch skip the lock checks entirely.
                    var splittedCommand = command.Split('ø');
                    var quickInfoCommand = splittedCommand[splittedCommand.Length - 1];
                    switch (quickInfoCommand)
                    {
                        case "Dokumente":
                            // When locked, RemoveWindow closes the docked quick-info window and no
                            // work item is started.
                            if (LockSchnellinfoDokumente)
                            {
                                RemoveWindow();
                                return;
                            }
                            break;
                        case "Belege":
                            // Belege is also closed when the installed environment reports
                            // IsKammernUndVerbaende, regardless of the prerequisites.
                            if (LockSchnellinfoBelege || InstalledEnvironmentManager.GetInstalledEnvironment().IsKammernUndVerbaende)
                            {
                                RemoveWindow("Torderel.PeldeRel.PlugIn.Arbeitsplatz.Window.Belege");
                                return;
                            }
                            break;
                        case "Dokumente.Lehrgang":
                        case "Dokumente.Aktenzeichen":
                        case "Dokumente.Person":
                        case "Dokumente.Ereignis":
                            if (LockSchnellinfoDokumente || LockKammernSchnellinfosInKategorie)
                            {
                                RemoveWindow();
                                return;
                            }
                            break;
                    }

                    // Login is checked only after the locks, so a locked quick info never prompts
                    // for a login.
                    if (!IsUserAuthenticated())
                        return;

                    var typeCatalog = RootWorkItem.Services.Get<ITypeCatalog>();

                    // The work item type is looked up by name in the type catalog. If it is not
                    // registered, nothing is started and nothing is logged.
                    var workItemType =
                        typeCatalog.GetRegisteredType("Torderel.PeldeRel.PlugIn.Arbeitsplatz.Workflow.StartQuickInfoOnIdleWorkItem");

                    if (workItemType != null)
                    {
                        var workItem = WorkItems.AddNew(workItemType);
                        if (workItem != null)
                        {
                            var dmsQuickinfo = RootWorkItem.Services.Get<IDmsQuickinfoService>();
                            var splittedCommandParameter = command.Split('ø');
                            // The key joins parts 0 and 2 with ø, and part 1 is the value. For
                            // example, …QuickInfoø5øDokumente stores the key …QuickInfoøDokumente
                            // with the value 5. An existing key keeps its first value, and the
                            // command needs at least three parts here.
                            string filter = string.Format("{0}{2}{1}", splittedCommandParameter[0],
                                                                              splittedCommandParameter[2], 'ø');

                            if (
                                !dmsQuickinfo.QuickInfoStartFilter()
                                            .ContainsKey(filter))
                            {
                                dmsQuickinfo.QuickInfoStartFilter().Add(filter, splittedCommandParameter[1]);
                            }

                            // The work item receives the split command, a reference to this
                            // instance and the current init flag through its State before it runs.
                            workItem.State["quickInfoStartParameters"] = command.Split('ø');
                            workItem.State["UIWorkItemEntryPoint"] = this;
                            workItem.State["dapAlreadyInitialized"] = dapAlreadyInitialized;

                            workItem.Run();
                        }
                    }
                }

                #endregion

                else if (command.StartsWith("Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKeys.MDITab",
                                            StringComparison.OrdinalIgnoreCase))
                {
                    // The last ø-part must be an integer no greater than 2, or the command ends
                    // silently. For example, …MDITabø7ø12øIDXø1 passes, while …ø3 or …øx do not.
                    var splittedCommand = command.Split('ø');
                    int parseout;
                    var isInt = Int32.TryParse(splittedCommand[splittedCommand.Length - 1], out parseout);
                    if (isInt)
                    {
                        if (parseout > 2)
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }

                    // A locked category drops every list-tab command before any login prompt.
                    if (LockKategorie)
                    {
                        return;
                    }

                    if (!IsUserAuthenticated())
                        return;

                    // Filter from new ListItem, because back end give us user Index instead of Filter Index
                    if (IsMdiAlreadyStartet(splittedCommand[4], splittedCommand[2]))
                    {
                        // A page already recorded for this DMS context reuses the filter from the
                        // first recorded command for that page and context. For example, with
                        // …ø7ø12øIDXø1 stored, a later …ø9ø12øIDXø1 runs with filter 7.
                        splittedCommand[1] = GetFilterToMdiPage(splittedCommand[4], splittedCommand[2]);
                    }
                    else
                    {
                        // A new page is recorded once per exact command string, and its filter is
                        // added under its context key in CreatedMdiTabs.
                        if (!noticeList.Contains(command))
                        {
                            noticeList.Add(command);
                        }
                        CreateMdi(splittedCommand[2], splittedCommand[1]);
                    }

                    var objectPoolManager =
                        RootWorkItem.Services.Get<IObjectProviderManager>();

                    var arguments = new Dictionary<string, object>();

                    // An empty filter, such as the one GetFilterToMdiPage returns when nothing
                    // matches, is sent as 0.
                    if (splittedCommand[1].Equals(string.Empty))
                        splittedCommand[1] = "0";

                    arguments.Add("Filter", splittedCommand[1]);
                    arguments.Add("DsKey", splittedCommand[2]);
                    arguments.Add("IndexTableName", splittedCommand[3]);
                    if (splittedCommand.Length >= 5)
                    {
                        arguments.Add("InstanceKey", splittedCommand[4]);
                    }

                    arguments.Add("runByExecute", "true");

                    var activeUserRole = ContextManager.GetActiveUserRole();
                    // The context part must be numeric. Otherwise Int32.Parse throws, and the
                    // outer catch logs the error.
                    var dmsContext =
                        ContextManager.GetDMSContextByID(Int32.Parse(splittedCommand[2]));
                    
                    // The list executer runs only when the active user role matches the DMS
                    // context's role. Otherwise nothing opens, but the command stays recorded in
                    // noticeList.
                    if (activeUserRole.ID == dmsContext.UserRole.ID)
                    {
                        objectPoolManager.RunObject("Torderel.PeldeRel.PlugIn.Arbeitsplatz.Workflow.ListExecuterWorkItem",
                                                    null,
                                                    arguments, this);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in command handling is logged and swallowed, so the caller never
                // receives an exception.
                Tracer.Error("Torderel.PeldeRel.PlugIn.Arbeitsplatz.PlugIn",
                             "Fehler in 'public void Execute(string command, object[] parameters)': {0}", ex);
            }
        }

        /// <summary>
        /// Looks for a recorded command whose page part (index 4) and DMS context part (index 2)
        /// both match the given values.
        /// </summary>
        private bool IsMdiAlreadyStartet(string pageInstance, string dmsContextId)
        {
            foreach (var item in noticeList)
            {
                var splittedCommand = item.Split('ø');
                if (splittedCommand.Length > 3)
                {
                    if (splittedCommand[4] == pageInstance && splittedCommand[2] == dmsContextId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the filter part of the first recorded command for the page and DMS context, or
        /// String.Empty when none matches.
        /// </summary>
        private string GetFilterToMdiPage(string pageInstance, string dmsContextId)
        {
            foreach (var item in noticeList)
            {
                var splittedCommand = item.Split('ø');
                if (splittedCommand.Length > 3)
                {
                    if (splittedCommand[4] == pageInstance && splittedCommand[2] == dmsContextId)
                    {
                        return splittedCommand[1];
                    }
                }
            }
            return String.Empty;
        }

        private void CreateMdi(string dmsKey, string filterKey)
        {
            // Starts a new list for an unseen context key, and later filters for the same key are
            // appended. For example, CreateMdi("12", "7") called twice leaves ["7", "7"].
            if (!CreatedMdiTabs.ContainsKey(dmsKey))
            {
                var list = new List<string> {filterKey};
                CreatedMdiTabs.Add(dmsKey, list);
                return;
            }
            var createdFilters = CreatedMdiTabs[dmsKey];
            createdFilters.Add(filterKey);
        }

        public void RemoveWindow(string windowKey = "Torderel.PeldeRel.PlugIn.Arbeitsplatz.Window.Dokumente")
        {
            if (dockBarManager == null)
            {
                dockBarManager = RootWorkItem.Services.Get<IDockBarManager>();
            }

            // The given window (by default Dokumente) is preferred, and the Belege window is used
            // only when it does not exist, so one call affects at most one window.
            IDockBarWindow dockbarWindowDocumentQuickInfo = dockBarManager.GetWindow(windowKey);
            if (dockbarWindowDocumentQuickInfo == null)
            {
                dockbarWindowDocumentQuickInfo = dockBarManager.GetWindow("Torderel.PeldeRel.PlugIn.Arbeitsplatz.Window.Belege");
            }

            if (dockbarWindowDocumentQuickInfo != null)
            {
                if (dockbarWindowDocumentQuickInfo.ToolWindow != null)
                {
                    try
                    {
                        // The tool window is removed only when it belongs to a group; errors from
                        // the dock bar are logged rather than thrown.
                        if (dockbarWindowDocumentQuickInfo.ToolWindow.Group != null)
                        {
                            dockbarWindowDocumentQuickInfo.ToolWindow.Group.RemoveWindow(dockbarWindowDocumentQuickInfo.ToolWindow);
                        }
                    }
                    catch (Exception ex)
                    {
                        Tracer.Error("Torderel.PeldeRel.PlugIn.Arbeitsplatz.PlugIn", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Für die Navigation  -> Anzeige im DAP
        /// </summary>
        public ISmartPart GetNaviSmartPart(string key)
        {
            ISmartPart navigationSmartPart = null;


            // Without a completed login, no navigation is returned and the tree work item is not
            // started.
            if (!IsUserAuthenticated())
                return null;

            try
            {
                navigationSmartPart = NavigationTreeWorkItem.NavigationTreeSmartPart;
                var filterArchive = navigationSmartPart.PlatformObject as IFilterContainerNavigator;
                if (filterArchive != null)
                {
                    // Tree content is built only while TreeSource is empty, so later calls with
                    // another key reuse the existing tree.
                    if (filterArchive.TreeSource == string.Empty)
                    {
                        filterArchive.BuildContent("Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntry", key);
                    }

                }
            }
            catch (Exception ex)
            {
                // On failure, whatever was read so far is still returned; that is null when the
                // navigation work item could not be obtained.
                Tracer.Error("Torderel.PeldeRel.PlugIn.Arbeitsplatz.Navigation", ex);
            }

            return navigationSmartPart;
        }

        /// <summary>
        /// The navigation is hidden exactly when the document quick info is locked; the key does
        /// not affect the result.
        /// </summary>
        public bool IsNaviAvailable(string key)
        {
            // Wenn die Prereq den Lock für schnellinfos auf Dokumente setzen, dann das
            // ganze Paragraph abschalten.
            if (LockSchnellinfoDokumente)
            {
                return false;
            }
            else
                return true;
        }

        public object Request(string requestKey, string objectKey, object[] customParameters)
        {
            // Returns null for every request, whatever keys or parameters are passed.
            return null;
        }

        #region EventHandling

        [EventSubscription("topic://Torderel.Arbeitsplatz.UserProfileManager/Internal/UserProfileChanged")]
        public void OnUserProfilChanged(object sender, EventArgs e)
        {

        }

        #endregion

        [EventSubscription("topic://Torderel.Arbeitsplatz/Presentation/RequestServiceKontaktInfos")]
        public void OnRequestServiceKontaktInfos(object sender, RequestMdiViewServiceKontaktInfos e)
        {
            // Contact data is filled only for the documents view, whose full type name is compared
            // ignoring case; events for other views are left untouched.
            if (
                !e.InstanceObject.GetType()
                  .FullName.Equals(
                      "Torderel.PeldeRel.PlugIn.Arbeitsplatz.Presentation.DocumentsView",
                      StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            e.DomainKey = "K0000150";
            e.DomainVersion = string.Empty;
            e.ProductName = "PELDEREL classic pro";
            e.ProductVersion = string.Empty;
        }
    }
}
