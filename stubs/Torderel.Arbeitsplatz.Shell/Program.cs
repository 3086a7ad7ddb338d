/*
 * The shell program of the workplace stand-in (see README): it starts the workplace with the plug-in
 * assemblies given with --plugins (else all of its folder) and runs what its arguments name. Every
 * trace line of the run is printed as well. A tool that reads the process command line itself (as
 * the app container starts it) is run with the entry in TORDEREL_SHELL_ENTRY and the plug-ins in
 * TORDEREL_SHELL_PLUGINS: then every argument is the tool's own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Torderel.Framework.Diagnostics;

namespace Torderel.Arbeitsplatz.Shell
{
    public static class Program
    {
        private const string Usage =
            "Torderel.Arbeitsplatz.Shell.exe [--plugins a.dll,b.dll] <entry> [arguments]\n" +
            "  IPrerequisitesEntryPoint                    check the plug-ins' prerequisites and print them\n" +
            "  IUIWorkItemEntryPoint <command> [...]       check, start the entry work items, open the main window, execute each command\n" +
            "  RequestExecuteKey <instance key> [Name=Value ...]  ask for the execute key of a view with these properties\n" +
            "  IShellWorkItem                              run the tool registered as IShellWorkItem in the main window\n" +
            "  <work item key> [Name=Value ...]            run the work item registered under the key, with these State values, in the main window";

        [STAThread]
        public static int Main(string[] args)
        {
            var arguments = args.ToList();
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            string toolEntry = Environment.GetEnvironmentVariable("TORDEREL_SHELL_ENTRY");
            string plugInList = Environment.GetEnvironmentVariable("TORDEREL_SHELL_PLUGINS");
            var plugIns = Enumerable.Empty<Assembly>();
            int option = string.IsNullOrEmpty(toolEntry) ? arguments.IndexOf("--plugins") : -1;
            if (option >= 0 && option + 1 < arguments.Count)
            {
                plugInList = arguments[option + 1];
                arguments.RemoveRange(option, 2);
            }
            if (!string.IsNullOrEmpty(plugInList))
            {
                plugIns = plugInList.Split(',')
                                    .Select(name => Assembly.LoadFrom(Path.IsPathRooted(name) ? name : Path.Combine(folder, name)))
                                    .ToList();
            }
            else
            {
                plugIns = Workplace.PlugInsIn(folder).ToList();
            }
            if (!string.IsNullOrEmpty(toolEntry))
                arguments = new[] { toolEntry }.ToList();
            if (arguments.Count == 0)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            Tracer.Echo = Console.Out;
            Workplace workplace = Workplace.Start(plugIns);
            switch (arguments[0])
            {
                case "IPrerequisitesEntryPoint":
                    foreach (var prerequisite in workplace.CheckPrerequisites())
                    {
                        Console.WriteLine("{0} {1}: {2}, locks {3} function keys on failure", prerequisite.GetType().Name, prerequisite.ComponentId,
                            prerequisite.IsFulfilled ? "fulfilled" : "not fulfilled", prerequisite.FunctionKeysToLockOnFailure.Count);
                    }
                    break;
                case "IUIWorkItemEntryPoint":
                    workplace.StartEntryPoints(workplace.CheckPrerequisites());
                    var window = workplace.OpenMainWindow();
                    foreach (string command in arguments.Skip(1))
                    {
                        Console.WriteLine("Execute {0}", command);
                        workplace.Execute(command);
                    }
                    System.Windows.Forms.Application.Run(window);
                    break;
                case "RequestExecuteKey":
                    workplace.StartEntryPoints(workplace.CheckPrerequisites());
                    var view = new ViewProperties(Values(arguments.Skip(2)));
                    var request = workplace.RequestExecuteKey(arguments.ElementAtOrDefault(1), view);
                    Console.WriteLine("ExecuteKey: {0}", request.ExecuteKey);
                    Console.WriteLine("DapEntry: {0}", request.DapEntry);
                    break;
                case "IShellWorkItem":
                    workplace.RunShellWorkItem();
                    break;
                default:
                    workplace.RunWorkItem(arguments[0], Values(arguments.Skip(1)));
                    break;
            }
            return 0;
        }

        private static IDictionary<string, string> Values(IEnumerable<string> pairs)
        {
            return pairs.Select(pair => pair.Split(new[] { '=' }, 2))
                        .ToDictionary(pair => pair[0], pair => pair.Length > 1 ? pair[1] : string.Empty);
        }
    }
}
