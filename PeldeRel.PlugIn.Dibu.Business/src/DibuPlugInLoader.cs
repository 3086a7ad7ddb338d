/*
 * Loads the document-management and viewer plug-in packages on demand, each at most once per
 * loader instance, with service lookups deferred until first needed. LoadDocumentManagement picks
 * its package from the active document-management system reported by the installed environment,
 * while LoadViewer uses a fixed package. Both go through LoadAndActivatePlugInPackage, which loads
 * the package under one fixed configuration context and then activates plug-ins. A flag is set
 * only after loading returns, so a failed load is tried again on the next call.
 */
namespace PeldeRel.PlugIn.Dibu.Business
{
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ConfigurationModel;
    using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
    using PeldeRel.PlugIn.Dibu.Business.OpCodes;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.Framework.WorkItemModel;
    using Torderel.Framework.ServiceModel;
    using System;

    using ConfigurationContext = Torderel.Framework.ConfigurationModel.IConfigurationContext;

    /// <summary>
    /// Loads the PlugInPackages for dibu.
    /// </summary>
    [Service(typeof(IDibuPlugInLoader))]
    public class DibuPlugInLoader : IDibuPlugInLoader
    {
        private readonly Lazy<IPlugInManager> plugInManager;
        private readonly Lazy<IConfigurationManager> configurationManager;
        private readonly Lazy<IInstalledEnvironmentManager> installedEnvironmentManager;

        /// <summary>
        /// Set only after a successful load and checked at the start of each Load method, so
        /// repeated calls do nothing.
        /// </summary>
        private bool documentManagementLoaded;
        private bool viewerLoaded;

        /// <summary>
        /// Initializes a new instance of the <see cref="DibuPlugInLoader"/> class.
        /// </summary>
        /// <param name="workItem">The work item.</param>
        public DibuPlugInLoader([ServiceDependency] WorkItem workItem)
        {
            using (DmsRecorder.RecordScope(Reasons.ProcessFlow, DibuPlugInLoaderOpCodes.Constructor))
            {
                plugInManager = new Lazy<IPlugInManager>(() => workItem.Services.Get<IPlugInManager>(true));
                configurationManager = new Lazy<IConfigurationManager>(() => workItem.Services.Get<IConfigurationManager>(true));
                installedEnvironmentManager = new Lazy<IInstalledEnvironmentManager>(() => workItem.Services.Get<IInstalledEnvironmentManager>(true));
            }
        }

        /// <summary>
        /// Loads the document management.
        /// </summary>
        public void LoadDocumentManagement()
        {
            using (IRecorderScope dmsRecorderScope = DmsRecorder.RecordScope(Reasons.ProcessFlow, DibuPlugInLoaderOpCodes.LoadDocumentManagement))
            {
                if (documentManagementLoaded)
                {
                    return;
                }

                string dms = installedEnvironmentManager.Value.GetInstalledEnvironment().MasterActiveDMS;
                // The text 'NoActiveDMS' means no system is active. The PlugInException then stops
                // the load, and documentManagementLoaded stays false.
                if (dms == "NoActiveDMS")
                {
                    throw new PlugInException("Es ist kein Dokumentenmanagement aktiv");
                }

                // The key is the fixed prefix plus the system name, e.g. a system named X gives
                // 'PeldeRel.PlugIn.Dibu.Documents.X'.
                string key = "PeldeRel.PlugIn.Dibu.Documents." + dms;
                this.LoadAndActivatePlugInPackage(key);
                documentManagementLoaded = true;
            }
        }

        /// <summary>
        /// Loads the viewer.
        /// </summary>
        public void LoadViewer()
        {
            using (DmsRecorder.RecordScope(Reasons.ProcessFlow, DibuPlugInLoaderOpCodes.LoadViewer))
            {
                if (viewerLoaded)
                {
                    return;
                }

                this.LoadAndActivatePlugInPackage("PeldeRel.PlugIn.Dibu.Viewer");

                viewerLoaded = true;
            }
        }

        private void LoadAndActivatePlugInPackage(string key)
        {
            using (IRecorderScope dmsRecorderScope = DmsRecorder.RecordScope(Reasons.ProcessFlow, DibuPlugInLoaderOpCodes.LoadAndActivatePlugInPackage, key))
            {
                ConfigurationContext configurationContext = configurationManager.Value.GetConfigurationContext("PeldeRel.PlugIn.Dibu.Component");
                plugInManager.Value.LoadPlugInPackage(configurationContext, key);
                // Activation follows every package load, so each successful Load call both loads
                // and activates.
                plugInManager.Value.ActivatePlugIns();
            }
        }
    }
}
