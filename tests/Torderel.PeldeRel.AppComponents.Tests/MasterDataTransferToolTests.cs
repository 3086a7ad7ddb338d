/*
 * The master-data transfer tool as a user or the task scheduler starts it: the shell runs the tool
 * (IShellWorkItem) with the tool's own command line; an unattended run takes the clients over and
 * ends the tool. The tool runs in a process of its own, so what it writes is committed: the test
 * sets the system row it needs and removes the rows the run wrote afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using Torderel.Framework.WorkItemModel;
using Xunit;

namespace Torderel.PeldeRel.AppComponents.Tests
{
    public class MasterDataTransferToolTests
    {
        private static readonly string[] PlugIns =
        {
            "Torderel.PeldeRel.Shared.Base.Business.PlugIn.dll", "Torderel.PeldeRel.Shared.Base.Data.PlugIn.dll", "Torderel.PeldeRel.AppComponents.Business.dll",
            "Torderel.PeldeRel.AppComponents.Workflow.dll", "Torderel.PeldeRel.AppComponents.Presentation.dll", "Torderel.Sdd.DataProvider.dll"
        };

        /// <summary>Runs the tool with the command line and gives its exit code (null when it did not end in time).</summary>
        private static int? RunTool(string commandLine, out string output)
        {
            string folder = Path.GetDirectoryName(typeof(WorkItem).Assembly.Location);
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "Torderel.Arbeitsplatz.Shell.exe") + "\" " + commandLine)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            start.EnvironmentVariables["TORDEREL_SHELL_ENTRY"] = "IShellWorkItem";
            start.EnvironmentVariables["TORDEREL_SHELL_PLUGINS"] = string.Join(",", PlugIns);
            foreach (string variable in new[] { "TORDEREL_MASTERDATA", "TORDEREL_INSTALLED_COMPONENTS", "TORDEREL_INSTALLED_ENVIRONMENT" })
                start.EnvironmentVariables[variable] = Environment.GetEnvironmentVariable(variable);
            using (Process tool = Process.Start(start))
            {
                var error = tool.StandardError.ReadToEndAsync();
                var read = tool.StandardOutput.ReadToEndAsync();
                if (!tool.WaitForExit(180000))
                {
                    tool.Kill();
                    output = read.Result + error.Result;
                    return null;
                }
                output = read.Result + error.Result;
                return tool.ExitCode;
            }
        }

        [Fact]
        public void UnattendedRun_TakesTheClientsOver_AndEndsTheTool()
        {
            string company = Guid.NewGuid().ToString(), branch = Guid.NewGuid().ToString(), client = Guid.NewGuid().ToString();
            AppComponents.MasterData(
                $"<Company Number='{AppComponents.Unique(4)}' Name='Kanzlei Werkzeug' Guid='{company}'><Branches><Branch Number='1' Name='Hauptsitz' Guid='{branch}'/></Branches></Company>" +
                $"<Client Number='{AppComponents.Unique(8)}' Name='Bäckerei Korn' Guid='{client}'><Company Guid='{company}'/><Branch Guid='{branch}'/><SubjectGroup/></Client>");
            var system = (object[])null;
            try
            {
                system = SystemRow();
                AppComponents.Sql("UPDATE SYS_TORDEREL SET STAMMDATEN = '2', SCHEME = '01_STB', GUID_ID_ABGLEICH = 1");

                string output;
                int? exitCode = RunTool("/MANDANTEN", out output);

                Assert.True(exitCode == 0, output);
                Assert.Equal("Bäckerei Korn", AppComponents.Scalar("SELECT MANDANT_BEZ FROM N_MANDANT WHERE MANDANT_GUID = @guid", "@guid", client));
            }
            finally
            {
                AppComponents.Sql("DELETE FROM N_MANDANT WHERE MANDANT_GUID = @guid", "@guid", client);
                AppComponents.Sql("DELETE FROM N_KZL_NL WHERE KZL_NL_GUID = @guid", "@guid", branch);
                AppComponents.Sql("DELETE FROM N_KZL_UNTERNEHMEN WHERE KZL_UNT_GUID = @guid", "@guid", company);
                if (system != null)
                    AppComponents.Sql("UPDATE SYS_TORDEREL SET STAMMDATEN = @data, SCHEME = @scheme, GUID_ID_ABGLEICH = @done", "@data", system[0], "@scheme", system[1], "@done", system[2]);
            }
        }

        /// <summary>The master-data system, scheme and GUID flag of the system row the program reads.</summary>
        private static object[] SystemRow()
        {
            return new[]
            {
                AppComponents.Scalar("SELECT TOP 1 STAMMDATEN FROM SYS_TORDEREL ORDER BY SYSTIMESTAMP DESC"),
                AppComponents.Scalar("SELECT TOP 1 SCHEME FROM SYS_TORDEREL ORDER BY SYSTIMESTAMP DESC"),
                AppComponents.Scalar("SELECT TOP 1 GUID_ID_ABGLEICH FROM SYS_TORDEREL ORDER BY SYSTIMESTAMP DESC")
            };
        }
    }
}
