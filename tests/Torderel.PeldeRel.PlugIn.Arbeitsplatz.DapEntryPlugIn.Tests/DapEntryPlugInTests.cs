/*
 * Runs the workplace entry plug-in (011) the way the workplace joins it: the shell's workplace loads
 * the plug-in, checks its prerequisites on an installed environment written for the test, starts
 * its entry work item and hands it commands and execute-key requests. Where the tests look at the
 * entry's own checks, the list executer and the quick-info window are played by a work item of the
 * test, registered under the list executer's key, and by a docked window; the other tests run the
 * workplace plug-in's work items in the workplace's main window on documents of the test's archive.
 * The host's usage control (Nuko) is not rebuilt and its stand-in refuses, so the quick info and
 * the navigation stay locked: the tests show the lock.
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
using Torderel.Framework.Messages;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.PlugIn.Arbeitsplatz.DmsQuickInfoLoader;
using Torderel.PeldeRel.PlugIn.Arbeitsplatz.Presentation;
using Torderel.PeldeRel.PlugIn.Arbeitsplatz.Tasks;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;
using Xunit;

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntryPlugIn.Tests
{
    /// <summary>
    /// The probe's Runs list and the environment variables Dap sets are process-wide; the assembly
    /// attribute in Dap turns off parallel tests so no two tests share them at once.
    /// </summary>
    public class DapEntryPlugInTests
    {
        /// <summary>
        /// Execute keys join their parts with 'ø': key, filter, DMS context, index table and
        /// instance, so "ø7ø12øIDXø1" reaches the list executer as Filter 7, DsKey 12,
        /// IndexTableName IDX and InstanceKey 1.
        /// </summary>
        private const string MdiTab = "Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKeys.MDITab";
        private const string ListExecuter = "Torderel.PeldeRel.PlugIn.Arbeitsplatz.Workflow.ListExecuterWorkItem";

        /// <summary>
        /// Registers the probe under the list executer's key so the entry starts the probe, and
        /// empties Runs after the start so earlier tests' runs don't count.
        /// </summary>
        private static Workplace StartWorkplace(string masterActiveDms, bool kammernUndVerbaende)
        {
            var workplace = Dap.Start(masterActiveDms, kammernUndVerbaende);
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

            // Five checks in this order, the usage-control check twice; the names keep the types'
            // own spellings.
            Assert.Equal(new[] { "ActiveDMSPrerequisiteForBulkCheck", "NukoPrerequisiteForBulkCheck", "NukoPrerequisiteForBulkCheck", "KammernPrerequisiteForBulkCheck", "KammenSchnellInfoPrereqisiteForBulkCheck" },
                         prerequisites.Select(prerequisite => prerequisite.GetType().Name));
            Assert.Equal(new[] { true, false, false, true, false }, prerequisites.Select(prerequisite => prerequisite.IsFulfilled));
            // The second usage-control check asks for right code 0237.
            Assert.Equal(new[] { "0237" }, ((NukoPrerequisiteForBulkCheck)prerequisites[2]).RightCodes);

            var other = StartWorkplace("DMSClassic", true).CheckPrerequisites();
            Assert.Equal(new[] { false, false, false, false, true }, other.Select(prerequisite => prerequisite.IsFulfilled));
        }

        [Fact]
        public void ExecuteMdiTab_RunsTheListExecuterForTheContextOfTheActiveRole()
        {
            var workplace = StartEntry("DMSPro");

            // Both expected runs carry context 12 and instance 1 like the first two calls, and
            // both run filter 7 although the second asks for 9; the calls for context 20 and
            // instance 3 start nothing.
            workplace.Execute(MdiTab + "ø7ø12øIDXø1");
            workplace.Execute(MdiTab + "ø9ø12øIDXø1");
            workplace.Execute(MdiTab + "ø7ø20øIDXø2");
            workplace.Execute(MdiTab + "ø7ø12øIDXø3");

            Assert.Equal(new[] { "7|12|IDX|1|true", "7|12|IDX|1|true" },
                         ListExecuterProbe.Runs.Select(state => string.Join("|", state["Filter"], state["DsKey"], state["IndexTableName"], state["InstanceKey"], state["runByExecute"])));
        }

        [Fact]
        public void ExecuteMdiTab_ReusesTheFilterOfTheSamePageInTheSameContext()
        {
            var workplace = StartEntry("DMSPro");

            // The context 20 call starts nothing and sets no filter; the first run in context 12
            // fixes 7, and the later request for 9 reuses it.
            workplace.Execute(MdiTab + "ø5ø20øIDXø1");
            workplace.Execute(MdiTab + "ø7ø12øIDXø1");
            workplace.Execute(MdiTab + "ø9ø12øIDXø1");

            Assert.Equal(new[] { "7", "7" }, ListExecuterProbe.Runs.Select(state => (string)state["Filter"]));
        }

        [Fact]
        public void Init_LocksTheCategoryListsWhenTheActiveDmsIsNotDmsPro()
        {
            var workplace = StartEntry("DMSClassic");

            // The call that runs under DMSPro starts no list executer here.
            workplace.Execute(MdiTab + "ø7ø12øIDXø1");

            Assert.Empty(ListExecuterProbe.Runs);
        }

        [Fact]
        public void ExecuteQuickInfo_ClosesTheLockedQuickInfoWindow()
        {
            var workplace = StartEntry("DMSPro");
            // The concrete manager gives the test AddWindow and Group to stand in for the
            // quick-info window.
            var dockBar = (DockBarManager)workplace.RootWorkItem.Services.Get<IDockBarManager>();
            var window = dockBar.AddWindow("Torderel.PeldeRel.PlugIn.Arbeitsplatz.Window.Dokumente", new Control());

            // The key carries filter 5 and the archive type; as the usage control refuses, the
            // entry closes the window, leaving the dock group empty.
            workplace.Execute("Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKey.QuickInfoø5øDokumente");

            Assert.Null(window.ToolWindow.Group);
            Assert.Empty(dockBar.Group.Windows);
        }

        [Fact]
        public void ExecuteQuickInfo_ClosesTheLockedReceiptsWindowAndLeavesTheDocumentsWindow()
        {
            var workplace = StartEntry("DMSPro");
            var dockBar = (DockBarManager)workplace.RootWorkItem.Services.Get<IDockBarManager>();
            var documents = dockBar.AddWindow("Torderel.PeldeRel.PlugIn.Arbeitsplatz.Window.Dokumente", new Control());
            var receipts = dockBar.AddWindow("Torderel.PeldeRel.PlugIn.Arbeitsplatz.Window.Belege", new Control());

            // Only the window whose name ends in the key's archive type, Belege, is closed.
            workplace.Execute("Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKey.QuickInfoø5øBelege");

            Assert.Null(receipts.ToolWindow.Group);
            Assert.Equal(new[] { documents.ToolWindow }, dockBar.Group.Windows);
        }

        [Fact]
        public void OnRequestExecuteKey_BuildsTheRestoreKeysOfQuickInfoAndMdiViews()
        {
            var workplace = StartEntry("DMSPro");
            var view = new ViewProperties(new Dictionary<string, string> { { "FilterId", "5" }, { "archivTyp", "Belege" }, { "DmsContextId", "12" }, { "IndexTableName", "IDX" } });

            var quickInfo = workplace.RequestExecuteKey("Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKey.QuickInfo.Belege", view);
            // The number after 'ø' becomes the instance: FilterId 5, DmsContextId 12,
            // IndexTableName IDX and 2 give MdiTab ø5ø12øIDXø2; the quick-info key above takes
            // only FilterId and archivTyp.
            var mdiTab = workplace.RequestExecuteKey("Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKeysø2", view);

            Assert.Equal("Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKey.QuickInfoø5øBelege", quickInfo.ExecuteKey);
            Assert.Equal(MdiTab + "ø5ø12øIDXø2", mdiTab.ExecuteKey);
            Assert.Equal("Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntry", mdiTab.DapEntry);
        }

        /// <summary>The workplace with its entry started behind the prerequisites it checks.</summary>
        private static Workplace StartChecked()
        {
            // No probe is registered here, so the workplace plug-in's own work items run.
            var workplace = Dap.Start("DMSPro", false);
            workplace.StartEntryPoints(workplace.CheckPrerequisites());
            ((MessageManager)workplace.RootWorkItem.Services.Get<IMessageManager>()).Answer = MessageResult.OK;
            return workplace;
        }

        [Fact]
        public void ExecuteMdiTab_ShowsTheDocumentsOfTheSavedQueryInTheTabOfItsInstance()
        {
            var workplace = StartChecked();
            var window = workplace.OpenMainWindow();
            // A client number of this run only, so documents of earlier runs fall outside the
            // conditions.
            string client = Dap.Unique(8);
            Dap.Document("I_ARCHIV", "BETREFF", "Rechnung 1", "DOKU_STATUS", "offen", "MANDANT_NR", client).Dispose();
            Dap.Document("I_ARCHIV", "BETREFF", "Rechnung 2", "DOKU_STATUS", "neu", "MANDANT_NR", client).Dispose();
            Dap.Document("I_ARCHIV", "BETREFF", "Rechnung 3", "DOKU_STATUS", "erledigt", "MANDANT_NR", client).Dispose();
            // The conditions live only in this transaction and are rolled back when rows is
            // disposed, so the executes that need them run inside the block.
            using (var rows = Dap.Rows(workplace))
            {
                Dap.Filter(rows, Dap.Query2, "Document.MandantNr", client);
                Dap.Filter(rows, Dap.Query2, "Document.DokuStatus", "offen");
                // Two conditions on one column both count: Query2 selects status offen or neu,
                // here Rechnung 1 and 2, and Query3 only Rechnung 3.
                Dap.Filter(rows, Dap.Query2, "Document.DokuStatus", "neu");
                Dap.Filter(rows, Dap.Query3, "Document.MandantNr", client);
                Dap.Filter(rows, Dap.Query3, "Document.DokuStatus", "erledigt");

                workplace.Execute(MdiTab + "ø2ø12øI_ARCHIVø1");
                var list = (DocumentsView)window.Tabs.SelectedTab.Controls[0];
                Assert.Equal("Dokumente: " + Dap.Query2, window.Tabs.SelectedTab.Text);
                // Sorted, because the test does not fix the order of the rows.
                Assert.Equal(new[] { "Rechnung 1", "Rechnung 2" }, list.Documents.Rows.Cast<System.Data.DataRow>().Select(row => row["BETREFF"]).OrderBy(text => text));

                workplace.Execute(MdiTab + "ø3ø12øI_ARCHIVø2");
                // Instance 2 opens a second tab beside the first instead of replacing it.
                Assert.Equal(2, window.Tabs.TabPages.Count);
                Assert.Equal(new object[] { "Rechnung 3" }, ((DocumentsView)window.Tabs.SelectedTab.Controls[0]).Documents.Rows.Cast<System.Data.DataRow>().Select(row => row["BETREFF"]));
            }
            window.Dispose();
        }

        [Fact]
        public void GetNaviSmartPart_IsHiddenWhileTheUsageControlLocksTheDocumentQuickInfo()
        {
            var workplace = StartChecked();
            var window = workplace.OpenMainWindow();

            Assert.False(window.Navigation.Visible);
            Assert.Empty(window.Navigation.Controls);
            window.Dispose();
        }

        [Fact]
        public void Closing_ShowsTheDocumentsTheUserStillHoldsCheckedOut()
        {
            var workplace = StartChecked();
            var window = workplace.OpenMainWindow();
            string number = Dap.Unique(8);
            // The checkout outlives the disposed object, so the document is still held when the
            // window closes.
            using (IDocument document = Dap.Document("I_ARCHIV", "BETREFF", "Gutachten", "DOKU_NR", number))
                Assert.True(document.CheckOut(0));
            // Archived but not checked out, so the message must leave it out.
            Dap.Document("I_ARCHIV", "BETREFF", "Notiz", "DOKU_NR", Dap.Unique(8)).Dispose();
            var messages = (MessageManager)workplace.RootWorkItem.Services.Get<IMessageManager>();

            window.Show();
            window.Close();

            // Exactly one message under this key; its first value is the text, listing a held
            // document as "table number: subject".
            var shown = messages.Shown.Single(message => message.Key == PendingChangesWorkItem.CheckedOutDocumentsMessage);
            Assert.Contains("I_ARCHIV " + number + ": Gutachten", (string)shown.Value[0]);
            Assert.DoesNotContain("Notiz", (string)shown.Value[0]);
        }

        [Fact]
        public void UserLogin_LogsTheUserOfTheMachineInToTheArchive()
        {
            // Logged out first, so the user name afterwards comes from the entry's own login.
            var archive = DmsServiceProvider.GetService<ISaperionApplication>();
            if (!string.IsNullOrEmpty(archive.UserName))
                archive.Logout();
            var workplace = Dap.Start("DMSPro", false);
            workplace.StartEntryPoints(workplace.CheckPrerequisites());

            workplace.Execute(MdiTab + "ø2ø12øI_ARCHIVø1");

            Assert.Equal(Environment.UserName, archive.UserName);
        }

        /// <summary>
        /// Stands in for the list executer: started under its key, it records the State the entry
        /// hands over in the shared Runs list.
        /// </summary>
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
