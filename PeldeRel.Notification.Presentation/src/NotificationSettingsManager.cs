/*
 * Loads and saves the notification schedules of the current user and of the office, lists the
 * profiles that point at their settings files, and collects saved queries as scheduler filters. It
 * also fills an item explorer with one folder per document context, with that context's queries as
 * children. Services come lazily from the work item and are cached in fields, while the context
 * collection is fetched once and reused by Filter and the explorer build. ReadData tags each
 * scheduler "User.File" or "Office.File", and Persist and CheckFilterCounter branch on that tag.
 * Persist appends each task's key to its exec action argument, and ReadData cuts it off again.
 */
namespace PeldeRel.Notification.Presentation
{
    using Torderel.Arbeitsplatz.IEO.UserManagement;
    using PeldeRel.Notification.Interface;
    using Torderel.PeldeRel.Business.Context;
    using Torderel.PeldeRel.Business.Queries;
    using Torderel.PeldeRel.Data.Saperion;
    using Torderel.Framework.Collections;
    using Torderel.Framework.Diagnostics;
    using Torderel.Framework.Environment;
    using Torderel.Framework.MicroParts.ItemExplorer;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.PresentationModel;
    using Torderel.Framework.ResourceDataModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.SettingsModel;
    using Torderel.Framework.Utility;
    using Torderel.Framework.WorkItemModel;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    /// <summary>
    /// Class NotificationSettingsManager
    /// </summary>
    [Service(typeof(INotificationSettingsManager), AddOnDemand = true)]
    public sealed class NotificationSettingsManager : INotificationSettingsManager
    {
        /// <summary>
        /// Field for ApplicationUser property
        /// </summary>
        private IApplicationUser applicationUser;

        /// <summary>
        /// Field for EnvironmentManager property
        /// </summary>
        private IEnvironmentManager environmentManager;

        /// <summary>
        /// Field for TokenReplacer property
        /// </summary>
        private ITokenReplacer tokenReplacer;

        /// <summary>
        /// Field for WorkItem
        /// </summary>
        private readonly WorkItem workItem;

        /// <summary>
        /// Field for TaskSchedulerManager Service
        /// </summary>
        private ITaskSchedulerManager taskSchedulerManager;

        /// <summary>
        /// Contains the filter list
        /// </summary>
        private IList<ISchedulerFilter> filter;

        /// <summary>
        /// Contains the DMSContextCollection
        /// </summary>
        private IDMSContextCollection dmsContextCollection;

        /// <summary>
        /// Field for the context manager
        /// </summary>
        private readonly IContextManager contextManager;

        /// <summary>
        /// Supplies the saved queries of each context, used both for the Filter list and for the
        /// explorer children.
        /// </summary>
        private readonly IQueryManager queryManager;

        /// <summary>
        /// Field for IResourceDataManager property
        /// </summary>
        private IResourceDataManager resourceDataManager;

        /// <summary>
        /// Field for ISaperionAccessController property
        /// </summary>
        private ISaperionAccessController saperionAccessController;

        /// <summary>
        /// Its ActiveSettingsContextKey is passed to every read and write of scheduler settings, so
        /// loading and saving go through the same settings context.
        /// </summary>
        private ISettingsManager settingsManager;

        /// <summary>
        /// Only stores the injected services; all other services are fetched on first use through
        /// the lazy properties below.
        /// </summary>
        public NotificationSettingsManager([ServiceDependency] WorkItem workItem, [ServiceDependency] IQueryManager queryManager, [ServiceDependency] IContextManager contextManager, [ServiceDependency] ISettingsManager settingsManager)
        {
            using (Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.NotificationSettingsManager.ctor", this, workItem, queryManager, contextManager))
            {
                this.workItem = workItem;
                this.contextManager = contextManager;
                this.queryManager = queryManager;
                this.settingsManager = settingsManager;
            }
        }

        private IDMSContextCollection IDMSContextCollection
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.NotificationSettingsManager.get_IDMSContextCollection", this))
                {
                    if (dmsContextCollection == null)
                    {
                        // Fetched only on first access and cached for the lifetime of this
                        // instance, so contexts added later are not seen by Filter or
                        // CreateItemExplorerEntries.
                        dmsContextCollection = contextManager.GetNavDMSContextCollection();
                    }

                    Tracer.SetMethodReturnValue(methodTrace, dmsContextCollection);

                    return dmsContextCollection;
                }
            }
        }

        /// <summary>
        /// Gets the IApplicationUser service
        /// </summary>
        public IApplicationUser ApplicationUser
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.NotificationSettingsManager.get_ApplicationUser", this))
                {
                    if (applicationUser == null)
                    {
                        // Looked up on first use and cached; if the work item returns null, the
                        // field stays null and the lookup is repeated on the next access, as in
                        // the other service properties.
                        applicationUser = workItem.Services.Get<IApplicationUser>();
                    }

                    Tracer.SetMethodReturnValue(methodTrace, applicationUser);

                    return applicationUser;
                }
            }
        }

        /// <summary>
        /// Gets the ITaskSchedulerManager service
        /// </summary>
        private ITaskSchedulerManager TaskSchedulerManager
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.NotificationSettingsManager.get_TaskSchedulerManager", this))
                {
                    if (taskSchedulerManager == null)
                    {
                        taskSchedulerManager = workItem.Services.Get<ITaskSchedulerManager>();
                    }

                    Tracer.SetMethodReturnValue(methodTrace, taskSchedulerManager);

                    return taskSchedulerManager;
                }
            }
        }

        /// <summary>
        /// Gets the ISaperionAccessController service
        /// </summary>
        public ISaperionAccessController SaperionAccessController
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.NotificationSettingsManager.get_SaperionAccessController", this))
                {
                    if (saperionAccessController == null)
                    {
                        saperionAccessController = workItem.Services.Get<ISaperionAccessController>();
                    }

                    Tracer.SetMethodReturnValue(methodTrace, saperionAccessController);

                    return saperionAccessController;
                }
            }
        }

        /// <summary>
        /// Gets the ITokenReplacer service
        /// </summary>
        private ITokenReplacer TokenReplacer
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.NotificationSettingsManager.get_TokenReplacer", this))
                {
                    if (tokenReplacer == null)
                    {
                        tokenReplacer = workItem.Services.Get<ITokenReplacer>();
                    }

                    Tracer.SetMethodReturnValue(methodTrace, tokenReplacer);

                    return tokenReplacer;
                }
            }
        }

        /// <summary>
        /// Gets the IEnvironmentManager service
        /// </summary>
        private IEnvironmentManager EnvironmentManager
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.NotificationSettingsManager.get_EnvironmentManager", this))
                {
                    if (environmentManager == null)
                    {
                        environmentManager = workItem.Services.Get<IEnvironmentManager>();
                    }

                    Tracer.SetMethodReturnValue(methodTrace, environmentManager);

                    return environmentManager;
                }
            }
        }

        /// <summary>
        /// Gets a filter list
        /// </summary>
        public IList<ISchedulerFilter> Filter
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.NotificationSettingsManager.get_Filter", this))
                {
                    // Rebuilt from scratch on every read, replacing the earlier list, so each
                    // access queries all contexts again and hands out a new list.
                    filter = new List<ISchedulerFilter>();
                    foreach (var dmsContext in IDMSContextCollection)
                    {
                        foreach (var query in queryManager.GetQueriesByContext(dmsContext))
                        {
                            // One entry per query of every context, identified by the query's Guid
                            // and shown by its name; the third argument is always false here.
                            filter.Add(new SchedulerFilter(query.Guid, query.Name, false));
                        }
                    }

                    Tracer.SetMethodReturnValue(methodTrace, filter);

                    return filter;
                }
            }
        }

        /// <summary>
        /// Gets the IResourceDataManager service
        /// </summary>
        public IResourceDataManager ResourceDataManager
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.NotificationSettingsManager.get_ResourceDataManager", this))
                {
                    if (resourceDataManager == null)
                    {
                        resourceDataManager = workItem.Services.Get<IResourceDataManager>();
                    }

                    Tracer.SetMethodReturnValue(methodTrace, resourceDataManager);

                    return resourceDataManager;
                }
            }
        }

        /// <summary>
        /// Reads the data
        /// </summary>
        /// <returns>List of task schedulers</returns>
        public IList<object> ReadData()
        {
            using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.NotificationSettingsManager.ReadData", this))
            {
                // Holds at most two schedulers, the user's first and then the office's; a side
                // whose settings file name is null or empty adds nothing, so the list can be
                // empty.
                IList<object> result = new List<object>();

                ITaskScheduler taskScheduler;
                // The user's settings file name is looked up by the account identifier; null or
                // empty means there is no user file and no user scheduler is returned.
                var userFile = TaskSchedulerManager.GetSettingsForUser(ApplicationUser.UserAccountIdentifier);
                if (!string.IsNullOrEmpty(userFile))
                {
                    try
                    {
                        // A null result and any exception both fall back to a new empty scheduler,
                        // so a non-empty file name always yields exactly one user entry.
                        taskScheduler = TaskSchedulerManager.ReadTaskSchedulerSettings(workItem, settingsManager.ActiveSettingsContextKey, userFile);
                        if (taskScheduler != null)
                        {
                            // This tag is what Persist uses to pick the target file and what
                            // CheckFilterCounter uses to decide which side a task counts for.
                            taskScheduler.Type = "User.File";

                            if (taskScheduler.Tasks != null)
                            {
                                foreach (var task in taskScheduler.Tasks)
                                {
                                    if (task.Actions != null)
                                    {
                                        foreach (var action in task.Actions)
                                        {
                                            if (action is IExecAction execAction)
                                            {
                                                if (execAction.Argument2 != null)
                                                {
                                                    // Split() without arguments splits on whitespace;
                                                    // Persist stored the argument followed by a space
                                                    // and the task key, so only the first token is kept.
                                                    // For example "TRUE abc" becomes "TRUE", and a value
                                                    // without whitespace is left unchanged.
                                                    var args = execAction.Argument2.Split();
                                                    if (args.Length > 1)
                                                    {
                                                        execAction.Argument2 = args[0];
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            result.Add(taskScheduler);
                        }
                        else
                        {
                            // Also used when the file name exists but reading yields nothing, so
                            // the caller still gets an editable scheduler for the user.
                            taskScheduler = TaskSchedulerManager.CreateTaskScheduler();
                            taskScheduler.Type = "User.File";

                            result.Add(taskScheduler);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error is traced and swallowed, so an unreadable user file never
                        // stops the office file from being read.
                        Tracer.Critical("PeldeRel.Notification", ex);

                        taskScheduler = TaskSchedulerManager.CreateTaskScheduler();
                        taskScheduler.Type = "User.File";

                        result.Add(taskScheduler);
                    }
                }

                // The office file is handled the same way as the user file, except for the
                // empty-token rule below.
                var officeFile = TaskSchedulerManager.GetSettingsForOffice();
                if (!string.IsNullOrEmpty(officeFile))
                {
                    try
                    {
                        taskScheduler = TaskSchedulerManager.ReadTaskSchedulerSettings(workItem, settingsManager.ActiveSettingsContextKey, officeFile);
                        if (taskScheduler != null)
                        {
                            taskScheduler.Type = "Office.File";

                            if (taskScheduler.Tasks != null)
                            {
                                foreach (var task in taskScheduler.Tasks)
                                {
                                    if (task.Actions != null)
                                    {
                                        foreach (var action in task.Actions)
                                        {
                                            if (action is IExecAction execAction)
                                            {
                                                if (execAction.Argument2 != null)
                                                {
                                                    var args = execAction.Argument2.Split();
                                                    if (args.Length > 1)
                                                    {
                                                        // Unlike the user branch, an empty first token is
                                                        // replaced by "TRUE". For example a stored " abc"
                                                        // splits into "" and "abc", so the argument becomes
                                                        // "TRUE" here but would become empty for a user
                                                        // file.
                                                        execAction.Argument2 = args[0].Length > 0 ? args[0] : "TRUE";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            result.Add(taskScheduler);
                        }
                        else
                        {
                            taskScheduler = TaskSchedulerManager.CreateTaskScheduler();
                            taskScheduler.Type = "Office.File";

                            result.Add(taskScheduler);
                        }
                    }
                    catch (Exception ex)
                    {
                        Tracer.Critical("PeldeRel.Notification", ex);

                        taskScheduler = TaskSchedulerManager.CreateTaskScheduler();
                        taskScheduler.Type = "Office.File";

                        result.Add(taskScheduler);
                    }
                }

                Tracer.SetMethodReturnValue(methodTrace, result);

                return result;
            }
        }

        /// <summary>
        /// Persist a list of task schedulers
        /// </summary>
        /// <param name="scheduler">List of schedulers</param>
        /// <returns>True on success, False on error</returns>
        public bool Persist(IList<object> scheduler)
        {
            using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.NotificationSettingsManager.Persist", this, scheduler))
            {
                bool result;
                var filePath = string.Empty;

                try
                {
                    // Each item is cast to ITaskScheduler; an item of another type throws, and the
                    // catch below turns that into false.
                    foreach (ITaskScheduler taskScheduler in scheduler)
                    {
                        if (taskScheduler.Type == "User.File")
                        {
                            // The path is looked up again at save time rather than taken from
                            // ReadData, so it follows the user who is current when saving.
                            filePath = TaskSchedulerManager.GetSettingsForUser(ApplicationUser.UserAccountIdentifier);
                            foreach (ITask task in taskScheduler.Tasks)
                            {
                                foreach (IAction action in task.Actions)
                                {
                                    // Appends a space and the task key to the argument, for
                                    // example "TRUE" with key "abc" becomes "TRUE abc", which
                                    // ReadData splits off again; the caller's action objects are
                                    // changed in place.
                                    if (action is IExecAction execAction) execAction.Argument2 = execAction.Argument2 + " " + task.Key;
                                }
                            }
                        }
                        else if (taskScheduler.Type == "Office.File")
                        {
                            filePath = TaskSchedulerManager.GetSettingsForOffice();
                            foreach (ITask task in taskScheduler.Tasks)
                            {
                                foreach (IAction action in task.Actions)
                                {
                                    if (action is IExecAction execAction) execAction.Argument2 = execAction.Argument2 + " " + task.Key;
                                }
                            }
                        }

                        // Disabled triggers are removed from each task before writing, so only
                        // enabled triggers are saved and the caller's tasks no longer hold the
                        // disabled ones.
                        foreach (ITask task in taskScheduler.Tasks)
                        {
                            foreach (ITrigger trigger in task.Triggers.Where(trigger => trigger.Enabled == false))
                            {
                                task.RemoveTrigger(trigger);
                            }
                        }

                        // Written once per scheduler inside the loop, so when a later scheduler
                        // fails, the earlier ones are already saved although the method returns
                        // false.
                        TaskSchedulerManager.WriteTaskSchedulerSettings(workItem, settingsManager.ActiveSettingsContextKey, filePath, taskScheduler);
                    }

                    result = true;
                }
                catch (Exception)
                {
                    // Any exception, from the casts, the key appending or the write, ends the loop
                    // and is reported only as false, without tracing.
                    result = false;
                }

                Tracer.SetMethodReturnValue(methodTrace, result);

                return result;
            }
        }

        /// <summary>
        /// List of available profiles
        /// </summary>
        public IList<ISettingsProfile> Profiles
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.NotificationSettingsManager.get_Profiles", this))
                {
                    // Up to two profiles: the office profile labelled "Kanzlei" when its file name
                    // is set, and a user profile in either case.
                    IList<ISettingsProfile> result = new List<ISettingsProfile>();

                    var globalFileName = TaskSchedulerManager.GetSettingsForOffice();
                    var userFileName = TaskSchedulerManager.GetSettingsForUser(ApplicationUser.UserAccountIdentifier);

                    if (ApplicationUser != null)
                    {
                        if (!string.IsNullOrEmpty(globalFileName))
                        {
                            result.Add(new SettingsProfile("Kanzlei", globalFileName, "Office.File"));
                        }

                        if (!string.IsNullOrEmpty(userFileName))
                        {
                            // The label is the user's name, followed by a comma and the first name
                            // when one is set; a name N with first name F gives "N, F".
                            var userName = ApplicationUser.Name + (!string.IsNullOrEmpty(ApplicationUser.FirstName) ? ", " + ApplicationUser.FirstName : string.Empty);
                            result.Add(new SettingsProfile(userName, userFileName, "User.File"));
                        }
                        else
                        {
                            // Without a user file name the profile is still listed, under the
                            // fixed label "Eigene Einstellungen", carrying the null or empty file
                            // name.
                            result.Add(new SettingsProfile("Eigene Einstellungen", userFileName, "User.File"));
                        }
                    }

                    Tracer.SetMethodReturnValue(methodTrace, result);

                    return result;
                }
            }
        }

        /// <summary>
        /// Erstellt die Navigationsleiste und trägt die Kontexte ein.
        /// </summary>
        public IItemExplorerWorkItem CreateItemExplorerEntries(string key, UIWorkItem ownerWorkItem, bool isUserFile)
        {
            using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.NotificationSettingsManager.CreateItemExplorerEntries", this, key, ownerWorkItem, isUserFile))
            {
                // The explorer work item is obtained through the owner's IWorkItemManager; if the
                // result is not an IItemExplorerWorkItem, nothing is built and null is returned.
                var result = ownerWorkItem.Services.Get<IWorkItemManager>().GetWorkItem(ownerWorkItem, typeof(IItemExplorerWorkItem)) as IItemExplorerWorkItem;
                if (result != null)
                {
                    // Items are added straight into the provider's explorer item list, after any
                    // items already in it.
                    var entries = result.DataItem.DataProvider.ExplorerItems;
                    foreach (var context in IDMSContextCollection)
                    {
                        // GetHcItem adds an entry type key to the dictionary it receives, so every
                        // item needs its own dictionary; reusing one would make that Add throw on
                        // the duplicate key.
                        var customDataDictionary = new Dictionary<string, object>
                        {
                            {"LocatorKey.Folder", context}
                        };

                        //Folder
                        var parent = GetHcItem(null, context, null, customDataDictionary);

                        //Add to explorer
                        entries.Add(parent);

                        // The same query list feeds both branches below; they differ only in which
                        // queries become children of the context folder.
                        var queries = queryManager.GetQueriesByContext(context);
                        // For a user file every query of the context is listed; for the office
                        // file only queries whose UserOwner is false, so queries owned by a user
                        // are not offered in office settings.
                        if (isUserFile)
                        {
                            foreach (var query in queries)
                            {
                                var customDictionary = new Dictionary<string, object>
                                {
                                    { "LocatorKey.Filter", query }
                                };

                                // Passing the entries collection instead of null makes GetHcItem
                                // build a filter subentry rather than a top-level context folder.
                                var newEntry = GetHcItem(entries, null, query, customDictionary);
                                parent.Children.Add(newEntry);
                            }
                        }
                        else
                        {
                            foreach (var query in queries)
                            {
                                var customDictionary = new Dictionary<string, object>
                                {
                                    { "LocatorKey.Filter", query }
                                };

                                var xcc = GetHcItem(entries, null, query, customDictionary);
                                if (query.UserOwner == false)
                                {
                                    parent.Children.Add(xcc);
                                }
                            }
                        }
                    }
                }

                Tracer.SetMethodReturnValue(methodTrace, result);

                return result;
            }
        }

        /// <summary>
        /// Constructs a hierarchical collection item for a context or a filter
        /// </summary>
        private HierarchicalCollectionItem GetHcItem(HierarchicalCollection parent, IDMSContext folder, IQuery extendedFilter, Dictionary<string, object> customDataDictionary)
        {
            using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.NotificationSettingsManager.GetHcItem", this, parent, folder, extendedFilter, customDataDictionary))
            {
                // The parent argument selects the kind of item: null builds a top-level context
                // folder and needs folder set; otherwise a set folder builds a folder subentry and
                // a null folder builds a filter subentry, which needs extendedFilter set.
                var result = new HierarchicalCollectionItem(parent);

                IPresentation presentation;
                IItemExplorerStandardData dataEntry;
                var addToCollection = false;
                if (parent == null) //Folder
                {
                    presentation = new ItemExplorerBasePresentation
                    {
                        Text = folder.Label,
                        Name = folder.Label
                    };

                    // The entry type is stored in the caller's dictionary under the type name of
                    // ItemExplorerEntryType, marking this item as Cabinet.
                    customDataDictionary.Add(typeof(ItemExplorerEntryType).Name, ItemExplorerEntryType.Cabinet.ToString());

                    // Both name and key of a context folder come from the context label.
                    dataEntry = new OverviewEntryData(folder.Label, folder.Label, customDataDictionary);
                    // Images are loaded by name from the common resource set through
                    // ResourceDataManager.
                    presentation.Image = ResourceDataManager.Get<Image>("Tree.Folder_Image", "Torderel.Framework.Resources.CommonResources");
                    addToCollection = true;
                    presentation.Visible = true;
                }
                else
                {
                    var name = folder != null ? folder.Label : extendedFilter.Name;
                    var hint = folder != null ? folder.Label : extendedFilter.Description;

                    // The subentry is built with no additional data, so its RefreshCount never
                    // computes a count; the query is reachable only through the data entry's
                    // dictionary.
                    presentation = new OverviewSubentry(null)
                    {
                        Text = name,
                        Name = name,
                        Hint = hint,
                    };
                    // addToCollection doubles as the folder flag: true for a context, false for a
                    // filter; it selects image, entry type and data below and ends up in IsFolder.
                    addToCollection = folder != null;

                    if (addToCollection == false)
                    {
                        presentation.Image = ResourceDataManager.Get<Image>("Edit.Filter_Image", "Torderel.Framework.Resources.CommonResources");
                    }
                    else
                    {
                        presentation.Image = ResourceDataManager.Get<Image>("Tree.Sheet_Image", "Torderel.Framework.Resources.CommonResources");
                    }

                    if (addToCollection)
                    {
                        customDataDictionary.Add(typeof(ItemExplorerEntryType).Name, ItemExplorerEntryType.Folder.ToString());
                        // A folder subentry uses the context label as both name and key.
                        dataEntry = new OverviewSubentryData(folder.Label, folder.Label, customDataDictionary);
                    }
                    else
                    {
                        customDataDictionary.Add(typeof(ItemExplorerEntryType).Name, ItemExplorerEntryType.Filter.ToString());
                        // A filter entry is keyed by the query's Guid as a string and named by the
                        // query name, while the shown hint comes from its Description.
                        dataEntry = new OverviewSubentryData(extendedFilter.Name, extendedFilter.Guid.ToString(), customDataDictionary);
                    }
                }

                // Set for both branches so every item built here starts visible.
                presentation.Visible = true;
                result.IsFolder = addToCollection;
                result.Presentation = presentation;
                result.Data = dataEntry;

                Tracer.SetMethodReturnValue(methodTrace, result);

                return result;
            }
        }

        /// <summary>
        /// Sums the task counts per side: a scheduler tagged "User.File" adds to userFiles and any
        /// other tag adds to officeFiles. For example a user scheduler with 3 tasks and an office
        /// one with 2 give 3 and 2; an empty list gives 0 and 0.
        /// </summary>
        public void CheckFilterCounter(IList<object> scheduler, out int userFiles, out int officeFiles)
        {
            using (Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.NotificationSettingsManager.CheckFilterCounter", this, scheduler))
            {
                userFiles = 0;
                officeFiles = 0;

                var oTaskScheduler = scheduler;

                foreach (ITaskScheduler t in oTaskScheduler)
                {
                    if (t.Type == "User.File")
                    {
                        userFiles = userFiles + t.Tasks.Count;
                    }
                    else
                    {
                        officeFiles = officeFiles + t.Tasks.Count;
                    }
                }
            }
        }
    }
}
