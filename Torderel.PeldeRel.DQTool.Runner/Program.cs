/*
 * The runner of the data-quality tool (see README): it loads the check plug-ins named with
 * --plugins (else those of its folder) and lists them, or runs their checks against the DMS
 * database and prints each plug-in's issue groups with their documents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;

namespace Torderel.PeldeRel.DQTool.Runner
{
    public static class Program
    {
        private const string Usage =
            "Torderel.PeldeRel.DQTool.Runner.exe [--plugins a.dll,b.dll] list | run [plug-in id ...]\n" +
            "  list                 list the plug-ins with their ids and names\n" +
            "  run [plug-in id ...] run the checks of all plug-ins or of those named, and print their issue groups";

        /// <summary>
        /// Main turns the arguments into an exit code. It returns 2 for a missing or unknown
        /// command, 0 when listing or when no run raised a DQPlugInException, and 1 otherwise. Any
        /// other exception, such as from loading an assembly or parsing an id, leaves Main
        /// unhandled.
        /// </summary>
        public static int Main(string[] args)
        {
            var arguments = args.ToList();
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            IEnumerable<Assembly> plugIns;
            // The option may stand anywhere, but only counts with a value after it. For "--plugins
            // a.dll,b.dll run 3" option is 0, both assemblies load, and removing the pair leaves
            // "run", "3", so the command is again at index 0.
            int option = arguments.IndexOf("--plugins");
            if (option >= 0 && option + 1 < arguments.Count)
            {
                // Relative names are resolved against the runner's own folder, not the current
                // directory, and the names are not trimmed.
                plugIns = arguments[option + 1].Split(',')
                                               .Select(name => Assembly.LoadFrom(Path.IsPathRooted(name) ? name : Path.Combine(folder, name)))
                                               .ToList();
                arguments.RemoveRange(option, 2);
            }
            else
            {
                plugIns = DQToolRunner.PlugInsIn(folder);
            }
            // A "--plugins" with no value is left in the list, so as the first argument it fails
            // here as an unknown command.
            if (arguments.Count == 0 || (arguments[0] != "list" && arguments[0] != "run"))
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            // Building the runner registers the services and creates the plug-ins ordered by
            // PlugInId, which gives the listing and run order.
            var runner = new DQToolRunner(plugIns);
            if (arguments[0] == "list")
            {
                // Each line pads the id to three columns and the name to twenty, and adds "admin,
                // " inside the parentheses for admin plug-ins, e.g. "  7  Dup ... Duplicates
                // (admin, priority 2)".
                foreach (var plugIn in runner.PlugIns)
                    Console.WriteLine("{0,3}  {1,-20} {2} ({3}priority {4})", plugIn.PlugInId, plugIn.PlugInName, plugIn.DisplayName,
                        plugIn.IsAdminPlugIn ? "admin, " : string.Empty, plugIn.Priority);
                return 0;
            }

            // Every argument after "run" must be an integer id; with none, every plug-in runs, and
            // ids that match no plug-in are passed over silently.
            var ids = arguments.Skip(1).Select(int.Parse).ToList();
            int failed = 0;
            foreach (var plugIn in runner.PlugIns.Where(plugIn => ids.Count == 0 || ids.Contains(plugIn.PlugInId)))
            {
                Console.WriteLine("Plug-in {0} {1}: {2}", plugIn.PlugInId, plugIn.PlugInName, plugIn.DisplayName);
                // Only DQPlugInException is counted as a failure; the status Run returns is not
                // used.
                try
                {
                    runner.Run(plugIn);
                }
                catch (DQPlugInException e)
                {
                    failed++;
                    Console.WriteLine("  failed: {0}{1}", e.Message, e.InnerException == null ? string.Empty : " (" + e.InnerException.Message + ")");
                }
                // Issues are printed even after a failure, so a plug-in that stopped part-way
                // still shows what it had recorded in the shared holder.
                Print(runner.IssueDocumentHolder.GetIssueGroups(plugIn.PlugInId));
            }
            return failed == 0 ? 0 : 1;
        }

        private static void Print(IList<DQToolFailureGroup> groups)
        {
            // The header totals the documents of all groups, e.g. groups of 3 and 2 documents
            // print "5 issue documents in 2 groups".
            Console.WriteLine("  {0} issue documents in {1} groups", groups.Sum(group => group.Documents.Count), groups.Count);
            foreach (var group in groups)
            {
                Console.WriteLine("  group {0}: {1} documents", string.Join(", ", group.IssueKeys), group.Documents.Count);
                foreach (var document in group.Documents)
                {
                    var validation = document.Validation;
                    // A document without validation prints an empty validation type and no error
                    // text, then skips the detail lines below.
                    Console.WriteLine("    {0} {1} (XXSYSID {2}) {3}{4}", document.DDCName, document.DocumentNumber, document.XXSysId,
                        validation?.ValidationType, string.IsNullOrEmpty(validation?.ErrorText) ? string.Empty : ": " + validation.ErrorText);
                    if (validation == null)
                        continue;
                    // Entries whose inner Value is null or empty are dropped, but the "incorrect:"
                    // line is printed even when none remain.
                    var incorrect = validation.IncorrectData.Where(item => !string.IsNullOrEmpty(item.Value.Value)).Select(item => item.Key + "=" + Quoted(item.Value.Value));
                    Console.WriteLine("      incorrect: {0}", string.Join(", ", incorrect));
                    if (validation.ProposedData.Count > 0)
                        Console.WriteLine("      proposed:  {0}", string.Join(", ", validation.ProposedData.Select(item => item.Key + "=" + Quoted(item.Value))));
                }
            }
        }

        private static string Quoted(string value)
        {
            // Control characters become '?' so each value stays on one line: "A\tB" prints as
            // 'A?B', and null prints as ''.
            return "'" + new string((value ?? string.Empty).Select(c => char.IsControl(c) ? '?' : c).ToArray()) + "'";
        }
    }
}
