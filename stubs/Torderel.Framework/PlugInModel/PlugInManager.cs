/*
 * Stand-in implementation of the host's plug-in manager (see IPlugInManager). A plug-in name is an
 * assembly name; it is loaded from the application folder or the folder of this assembly (one not
 * found is a PlugInException). A plug-in that a plug-in package of its name defines (see below) is
 * the plug-ins the package lists. On
 * activation every [Service(typeof(I...))] class becomes a service of the root work item (one
 * already registered stays) and is built at once unless AddOnDemand, and every [WorkItem] and
 * [SmartPart] class enters the type catalog under its key, every class with a catalog item mark
 * under the full name of its interface; then each IPlugIn class is built in the root work item and
 * connected. A plug-in package is a file listing plug-in names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Torderel.Framework.Collections;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PlugInModel
{
    public sealed class PlugInManager : IPlugInManager
    {
        private readonly WorkItem rootWorkItem;
        private readonly TypeCatalog typeCatalog;
        private readonly List<Assembly> loaded = new List<Assembly>();
        private readonly List<Assembly> pending = new List<Assembly>();

        public PlugInManager(WorkItem rootWorkItem, TypeCatalog typeCatalog)
        {
            this.rootWorkItem = rootWorkItem;
            this.typeCatalog = typeCatalog;
        }

        public PlugInCollection PlugIns => new PlugInCollection(this, loaded.Select(assembly => assembly.GetName().Name).ToList());

        public void LoadPlugIn(string plugInName)
        {
            LoadPlugIn(null, plugInName, false);
        }

        public void LoadPlugIn(IConfigurationContext context, string plugInName)
        {
            LoadPlugIn(context, plugInName, false);
        }

        public void LoadPlugIn(IConfigurationContext context, string plugInName, bool activate)
        {
            if (!IsPlugInLoaded(plugInName))
            {
                if (PackageFile(plugInName) != null)
                    LoadPlugInPackage(context, plugInName);
                else
                    LoadPlugIn(Find(plugInName));
            }
            if (activate)
                ActivatePlugIns();
        }

        /// <summary>Loads an assembly the host already holds.</summary>
        public void LoadPlugIn(Assembly assembly)
        {
            if (loaded.Contains(assembly))
                return;
            loaded.Add(assembly);
            pending.Add(assembly);
        }

        /// <summary>
        /// Loads the plug-ins that the package file "&lt;package&gt;.package" (one plug-in name a
        /// line) beside the plug-ins names.
        /// </summary>
        public void LoadPlugInPackage(IConfigurationContext context, string packageName)
        {
            string file = PackageFile(packageName);
            if (file == null)
                throw new PlugInException("Das PlugIn-Paket " + packageName + " ist nicht vorhanden.");
            foreach (string plugIn in File.ReadAllLines(file).Select(line => line.Trim()).Where(line => line.Length > 0 && !line.StartsWith("#")))
                LoadPlugIn(context, plugIn);
        }

        public bool IsPlugInLoaded(string plugInName)
        {
            return PlugIns.Contains(plugInName);
        }

        public void ActivatePlugIns()
        {
            var activating = pending.ToList();
            pending.Clear();
            var built = new List<Type>();
            foreach (Assembly assembly in activating)
            {
                typeCatalog.AddAssembly(assembly);
                foreach (Type type in assembly.GetTypes().Where(type => type.IsClass && !type.IsAbstract))
                {
                    foreach (ServiceAttribute service in type.GetCustomAttributes(typeof(ServiceAttribute), false))
                    {
                        if (rootWorkItem.Services.Contains(service.RegisterAs))
                            continue;
                        rootWorkItem.Services.AddOnDemand(service.RegisterAs, type);
                        if (!service.AddOnDemand)
                            built.Add(service.RegisterAs);
                    }
                    foreach (WorkItemAttribute workItem in type.GetCustomAttributes(typeof(WorkItemAttribute), false))
                        typeCatalog.Add(workItem.Key, type);
                    foreach (SmartPartAttribute smartPart in type.GetCustomAttributes(typeof(SmartPartAttribute), false))
                        typeCatalog.Add(smartPart.Key, type);
                    foreach (CatalogItemAttribute item in type.GetCustomAttributes(typeof(CatalogItemAttribute), false))
                        typeCatalog.Add(item.RegisterAs.FullName, type);
                }
            }
            // Built after all are registered, so that services may depend on each other.
            foreach (Type serviceType in built)
                rootWorkItem.Services.Get(serviceType);
            foreach (Type type in activating.SelectMany(assembly => assembly.GetTypes()).Where(type => type.IsClass && !type.IsAbstract && typeof(IPlugIn).IsAssignableFrom(type)))
                ((IPlugIn)rootWorkItem.Items.AddNew(type)).Connect();
        }

        private static string PackageFile(string packageName)
        {
            return Folders().Select(folder => Path.Combine(folder, packageName + ".package")).FirstOrDefault(File.Exists);
        }

        private static IEnumerable<string> Folders()
        {
            return new[] { AppDomain.CurrentDomain.BaseDirectory, Path.GetDirectoryName(typeof(PlugInManager).Assembly.Location) ?? string.Empty };
        }

        private static Assembly Find(string plugInName)
        {
            foreach (string folder in Folders())
            {
                string path = Path.Combine(folder ?? string.Empty, plugInName + ".dll");
                if (File.Exists(path))
                    return Assembly.LoadFrom(path);
            }
            try
            {
                return Assembly.Load(plugInName);
            }
            catch (FileNotFoundException e)
            {
                throw new PlugInException("Plug-in " + plugInName + " not found.", e);
            }
        }
    }
}
