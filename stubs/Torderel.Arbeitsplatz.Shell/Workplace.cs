/*
 * The workplace of the host stand-in, as the shell program and tests start it. Start creates the
 * root work item, gives it the type catalog and the plug-in manager, loads the host's own
 * assemblies (framework and workplace services) and the given plug-in assemblies, and activates
 * them: their [Service] classes become services of the root, their work items and smart parts
 * enter the type catalog; the root then gets the action source host of the main window. The other
 * members do what the workplace does with its plug-ins: check their prerequisites, start their
 * entry work items and hand them commands, ask them for the execute key of a view, open the
 * workplace's main window with the entries' navigation panels, and run a work item or a tool in the
 * main window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torderel.Arbeitsplatz.Core.Business;
using Torderel.Arbeitsplatz.Core.Interface.PlugIns;
using Torderel.Arbeitsplatz.Core.Interface.Services;
using Torderel.Arbeitsplatz.Core.PlugInInterfaces;
using Torderel.Arbeitsplatz.Core.PlugIns;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Collections;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Arbeitsplatz.Shell
{
    public sealed class Workplace
    {
        public const string RequestExecuteKeyTopic = "topic://Torderel.Arbeitsplatz/PlugIn/RequestExecuteKey";

        /// <summary>The key under which the workplace asks the entry points for their navigation panel.</summary>
        public const string NavigationKey = "Torderel.Arbeitsplatz.Navigation";

        private readonly TypeCatalog typeCatalog = new TypeCatalog();
        private readonly List<IUIWorkItemEntryPoint> entryPoints = new List<IUIWorkItemEntryPoint>();

        private Workplace(IEnumerable<Assembly> plugIns)
        {
            // The starting thread is the UI thread: the host makes its main window there first.
            // Mono ties the posts of every Windows Forms context (one control) and the timers of a
            // thread without windows to the first thread that sets Windows Forms up; were that a
            // wait dialog's thread, which ends, they would be lost.
            new WindowsFormsSynchronizationContext();
            RootWorkItem = new WorkItem();
            RootWorkItem.InitializeRootWorkItem();
            RootWorkItem.Services.Add<ITypeCatalog>(typeCatalog);
            var plugInManager = new PlugInManager(RootWorkItem, typeCatalog);
            RootWorkItem.Services.Add<IPlugInManager>(plugInManager);
            plugInManager.LoadPlugIn(typeof(WorkItem).Assembly);
            plugInManager.LoadPlugIn(typeof(Prerequisite).Assembly);
            foreach (Assembly plugIn in plugIns)
                plugInManager.LoadPlugIn(plugIn);
            plugInManager.ActivatePlugIns();
            RootWorkItem.Items.AddNew<ActionSourceHost>();
        }

        public WorkItem RootWorkItem { get; }

        public IList<IUIWorkItemEntryPoint> EntryPoints => entryPoints.AsReadOnly();

        public static Workplace Start(IEnumerable<Assembly> plugIns)
        {
            return new Workplace(plugIns);
        }

        /// <summary>
        /// The plug-in assemblies of a folder: those that use the host framework, without the
        /// host's own and the test assemblies.
        /// </summary>
        public static IEnumerable<Assembly> PlugInsIn(string folder)
        {
            foreach (string path in Directory.GetFiles(folder, "*.dll").OrderBy(path => path, StringComparer.Ordinal))
            {
                string name = Path.GetFileNameWithoutExtension(path);
                if (name.EndsWith(".Tests", StringComparison.Ordinal) || name == "Torderel.Framework" || name == "Torderel.Arbeitsplatz")
                    continue;
                Assembly assembly;
                try
                {
                    assembly = Assembly.LoadFrom(path);
                }
                catch (BadImageFormatException)
                {
                    continue;
                }
                if (assembly.GetReferencedAssemblies().Any(reference => reference.Name == "Torderel.Framework"))
                    yield return assembly;
            }
        }

        /// <summary>
        /// Builds each plug-in's prerequisites entry in the root work item, checks the
        /// prerequisites it returns and gives them all back.
        /// </summary>
        public IList<Prerequisite> CheckPrerequisites()
        {
            var prerequisites = new List<Prerequisite>();
            foreach (Type type in Implementations(typeof(IPrerequisitesEntryPoint)))
            {
                var entry = (IPrerequisitesEntryPoint)RootWorkItem.Items.AddNew(type);
                foreach (Prerequisite prerequisite in entry.GetPrerequisites() ?? new List<Prerequisite>())
                {
                    prerequisite.Check();
                    prerequisites.Add(prerequisite);
                }
            }
            return prerequisites;
        }

        /// <summary>
        /// Starts each plug-in's entry work item as a child of the root: it runs and then receives
        /// the checked prerequisites.
        /// </summary>
        public IList<IUIWorkItemEntryPoint> StartEntryPoints(IList<Prerequisite> prerequisites)
        {
            foreach (Type type in Implementations(typeof(IUIWorkItemEntryPoint)))
            {
                var workItem = RootWorkItem.WorkItems.AddNew(type);
                workItem.Run();
                var entry = (IUIWorkItemEntryPoint)workItem;
                entry.Init(prerequisites);
                entryPoints.Add(entry);
            }
            return EntryPoints;
        }

        /// <summary>Hands the command (an execute key) to every started entry work item.</summary>
        public void Execute(string command, params object[] parameters)
        {
            foreach (var entry in entryPoints)
                entry.Execute(command, parameters);
        }

        /// <summary>Asks the plug-ins for the execute key that restores the view shown under the instance key.</summary>
        public RequestExecuteKeyEventArg RequestExecuteKey(string instanceKey, object view)
        {
            var request = new RequestExecuteKeyEventArg(instanceKey, view);
            RootWorkItem.PublishEvent(RequestExecuteKeyTopic, this, request);
            return request;
        }

        /// <summary>
        /// Makes the workplace's main window the shell workspace, with the navigation panel of each
        /// started entry point that has one for the navigation key; Application.Run shows it.
        /// </summary>
        public WorkplaceWindow OpenMainWindow()
        {
            var window = new WorkplaceWindow(RootWorkItem, RootWorkItem.Services.Get<IDockBarManager>() as DockBarManager);
            RootWorkItem.Workspaces.Add(window, "ShellWorkspace");
            foreach (var entry in entryPoints.Where(entry => entry.IsNaviAvailable(NavigationKey)))
            {
                var navigation = entry.GetNaviSmartPart(NavigationKey);
                if (navigation?.PlatformObject is Control panel)
                    window.AddNavigation(panel);
            }
            return window;
        }

        /// <summary>
        /// Runs the tool registered as [WorkItem(typeof(IShellWorkItem))] in a main window and shows
        /// the window until it is closed.
        /// </summary>
        public void RunShellWorkItem()
        {
            Type type = typeCatalog.GetRegisteredType(typeof(IShellWorkItem));
            if (type == null)
                throw new InvalidOperationException("No plug-in registers a work item as IShellWorkItem.");
            var shell = NewShellWorkspace(type.FullName);
            var tool = (IShellWorkItem)RootWorkItem.WorkItems.AddNew(type);
            tool.Run(shell);
            Show(shell);
        }

        /// <summary>
        /// Runs the work item registered under the key in the root work item, with the given values
        /// in its State; the views it shows in the main window stay until the window is closed.
        /// </summary>
        public void RunWorkItem(string key, IDictionary<string, string> state = null)
        {
            Type type = typeCatalog.GetRegisteredType(key);
            if (type == null || !typeof(WorkItem).IsAssignableFrom(type))
                throw new InvalidOperationException("No work item is registered under " + key + ".");
            var shell = NewShellWorkspace(key);
            WorkItem workItem = RootWorkItem.WorkItems.AddNew(type, key);
            foreach (var value in state ?? new Dictionary<string, string>())
                workItem.State[value.Key] = value.Value;
            workItem.Run();
            Show(shell);
        }

        private ShellWorkspace NewShellWorkspace(string key)
        {
            var shell = new ShellWorkspace(key, RootWorkItem);
            RootWorkItem.Workspaces.Add(shell, "ShellWorkspace");
            return shell;
        }

        private static void Show(ShellWorkspace shell)
        {
            if (!shell.IsDisposed)
                Application.Run(shell);
        }

        private IEnumerable<Type> Implementations(Type entryInterface)
        {
            return typeCatalog.GetRegisteredTypes().Where(type => !type.IsAbstract && entryInterface.IsAssignableFrom(type));
        }
    }
}
