/*
 * The start of the task creator: Torderel.TaskCreator.exe [/Remove] [/TaskKonfig:<file> |
 * /AppKonfig:<key> | <task arguments>]. The /-switches choose what the run does: /Remove removes
 * the task instead of installing it, /TaskKonfig:<file> takes the task from a JSON task
 * configuration file, /AppKonfig:<key> from the file whose path the application configuration holds
 * under the key; without either the other arguments describe the task. It creates the root work
 * item of the host, loads the task creator's parts into it as plug-ins and runs their work item.
 */
using System;
using System.Configuration;
using System.Linq;
using Torderel.Framework.Collections;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;
using Torderel.TaskCreator.Interfaces;
using Torderel.TaskCreator.Interfaces.GlobalData;

namespace Torderel.TaskCreator
{
    public static class Program
    {
        private static readonly string[] PlugIns = { "Torderel.TaskCreator.Data", "Torderel.TaskCreator.Business", "Torderel.TaskCreator.Workflow" };

        public static void Main(string[] args)
        {
            var installationsContext = InstallationsContext.Install;
            var taskConfigContext = TaskConfigContext.Arguments;
            string konfigPath = null;
            foreach (var parameter in args.Where(arg => arg.StartsWith("/")).Select(arg => arg.Substring(1).Split(new[] { ':' }, 2)))
            {
                switch (parameter[0].ToLowerInvariant())
                {
                    case "remove":
                        installationsContext = InstallationsContext.Remove;
                        break;
                    case "taskkonfig":
                        taskConfigContext = TaskConfigContext.TaskKonfig;
                        konfigPath = parameter.ElementAtOrDefault(1);
                        break;
                    case "appkonfig":
                        taskConfigContext = TaskConfigContext.Default;
                        konfigPath = Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings[parameter.ElementAtOrDefault(1) ?? string.Empty] ?? string.Empty);
                        break;
                }
            }

            var rootWorkItem = new WorkItem();
            rootWorkItem.InitializeRootWorkItem();
            var typeCatalog = new TypeCatalog();
            rootWorkItem.Services.Add<ITypeCatalog>(typeCatalog);
            var plugInManager = new PlugInManager(rootWorkItem, typeCatalog);
            foreach (var plugIn in PlugIns)
                plugInManager.LoadPlugIn(plugIn);
            plugInManager.ActivatePlugIns();

            var taskCreator = (ITorderelTaskCreatorWorkItem)rootWorkItem.WorkItems.AddNew(typeCatalog.GetRegisteredType(typeof(ITorderelTaskCreatorWorkItem)));
            taskCreator.RunParametrized(args, installationsContext, taskConfigContext, konfigPath);
        }
    }
}
