/*
 * Runs the workplace entry plug-in (011) the way the workplace joins it: the shell's workplace loads
 * the plug-in, checks its prerequisites on an installed environment written for the test, starts
 * its entry work item and hands it commands and execute-key requests. The list executer and the
 * quick-info window that the plug-in's commands reach are played by a work item of the test,
 * registered under the list executer's key, and by a docked window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torderel.Arbeitsplatz.Core.Business;
using Torderel.Arbeitsplatz.Core.Interface.Services;
using Torderel.Arbeitsplatz.Core.PlugIns;
using Torderel.Arbeitsplatz.Shell;
using Torderel.Framework.Collections;
using Torderel.Framework.WorkItemModel;
using Xunit;

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntryPlugIn.Tests
{
    public class DapEntryPlugInTests
    {
        private const string MdiTab = "Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKeys.MDITab";
        private const string ListExecuter = "Torderel.PeldeRel.PlugIn.Arbeitsplatz.Workflow.ListExecuterWorkItem";

        private static Workplace StartWorkplace(string masterActiveDms, bool kammernUndVerbaende)
        {
            string settings = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllText(settings, "MasterActiveDMS=" + masterActiveDms + "\nIsKammernUndVerbaende=" + kammernUndVerbaende + "\n");
            Environment.SetEnvironmentVariable("TORDEREL_INSTALLED_ENVIRONMENT", settings);
            var workplace = Workplace.Start(new[] { typeof(UIWorkItemEntryPoint).Assembly });
            workplace.RootWorkItem.Services.Get<ITypeCatalog>().Add(ListExecuter, typeof(ListExecuterProbe));
            ListExecuterProbe.Runs.Clear();
            return workplace;
        }

        private static Workplace StartEntry(string masterActiveDms)
        {
            var workplace = StartWorkplace(masterActiveDms, false);
            workplace.StartEntryPoints(workplace.CheckPrerequisites());
            return workplace;
        }

        [Fact]
        public void GetPrerequisites_BuildsTheFiveChecksFromTheInstalledEnvironment()
        {
            var prerequisites = StartWorkplace("DMSPro", false).CheckPrerequisites();

            Assert.Equal(new[] { "ActiveDMSPrerequisiteForBulkCheck", "NukoPrerequisiteForBulkCheck", "NukoPrerequisiteForBulkCheck", "KammernPrerequisiteForBulkCheck", "KammenSchnellInfoPrereqisiteForBulkCheck" },
                         prerequisites.Select(prerequisite => prerequisite.GetType().Name));
            Assert.Equal(new[] { true, false, false, true, false }, prerequisites.Select(prerequisite => prerequisite.IsFulfilled));
            Assert.Equal(new[] { "0237" }, ((NukoPrerequisiteForBulkCheck)prerequisites[2]).RightCodes);

            var other = StartWorkplace("DMSClassic", true).CheckPrerequisites();
            Assert.Equal(new[] { false, false, false, false, true }, other.Select(prerequisite => prerequisite.IsFulfilled));
        }

        [Fact]
        public void ExecuteMdiTab_RunsTheListExecuterForTheContextOfTheActiveRole()
        {
            var workplace = StartEntry("DMSPro");

            workplace.Execute(MdiTab + "ø7ø12øIDXø1");
            workplace.Execute(MdiTab + "ø9ø12øIDXø1");
            workplace.Execute(MdiTab + "ø7ø20øIDXø2");
            workplace.Execute(MdiTab + "ø7ø12øIDXø3");

            Assert.Equal(new[] { "7|12|IDX|1|true", "7|12|IDX|1|true" },
                         ListExecuterProbe.Runs.Select(state => string.Join("|", state["Filter"], state["DsKey"], state["IndexTableName"], state["InstanceKey"], state["runByExecute"])));
        }

        [Fact]
        public void Init_LocksTheCategoryListsWhenTheActiveDmsIsNotDmsPro()
        {
            var workplace = StartEntry("DMSClassic");

            workplace.Execute(MdiTab + "ø7ø12øIDXø1");

            Assert.Empty(ListExecuterProbe.Runs);
        }

        [Fact]
        public void ExecuteQuickInfo_ClosesTheLockedQuickInfoWindow()
        {
            var workplace = StartEntry("DMSPro");
            var dockBar = (DockBarManager)workplace.RootWorkItem.Services.Get<IDockBarManager>();
            var window = dockBar.AddWindow("Torderel.PeldeRel.PlugIn.Arbeitsplatz.Window.Dokumente", new Control());

            workplace.Execute("Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKey.QuickInfoø5øDokumente");

            Assert.Null(window.ToolWindow.Group);
            Assert.Empty(dockBar.Group.Windows);
        }

        [Fact]
        public void OnRequestExecuteKey_BuildsTheRestoreKeysOfQuickInfoAndMdiViews()
        {
            var workplace = StartEntry("DMSPro");
            var view = new ViewProperties(new Dictionary<string, string> { { "FilterId", "5" }, { "archivTyp", "Belege" }, { "DmsContextId", "12" }, { "IndexTableName", "IDX" } });

            var quickInfo = workplace.RequestExecuteKey("Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKey.QuickInfo.Belege", view);
            var mdiTab = workplace.RequestExecuteKey("Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKeysø2", view);

            Assert.Equal("Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKey.QuickInfoø5øBelege", quickInfo.ExecuteKey);
            Assert.Equal(MdiTab + "ø5ø12øIDXø2", mdiTab.ExecuteKey);
            Assert.Equal("Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntry", mdiTab.DapEntry);
        }

        public sealed class ListExecuterProbe : WorkItem
        {
            public static readonly List<StateCollection> Runs = new List<StateCollection>();

            protected override void OnRunStarted()
            {
                Runs.Add(State);
            }
        }
    }
}
