/*
 * Tests of the tool's start: the main window with the navigation tree and its first page.
 */
using System.Linq;
using System.Windows.Forms;
using PeldeRel.Configuration.Presentation;
using PeldeRel.Configuration.Presentation.Allgemein;
using Xunit;

namespace PeldeRel.Configuration.Tests
{
    /// <summary>
    /// Both tests use the shell KonfigTool has already started; the second starts another one under
    /// settings of a user in none of the tool's groups.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void StartShowsTheNavigationTreeAndOpensItsFirstPage()
        {
            var main = KonfigTool.Shell.Controls.OfType<MainView>().Single();
            // The navigation tree is the item list of the single item-explorer work item; Single
            // fails if the start added none or more than one.
            var tree = KonfigTool.Content.WorkItems.OfType<Torderel.Framework.MicroParts.ItemExplorer.ItemExplorerWorkItem>().Single().ExplorerItems;

            // Only the top level is compared, in this order, through each item's ToString.
            Assert.Equal(new[] { "Allgemein", "Arbeitsplatz Integration", "Office Integration" }, tree.Cast<object>().Select(item => item.ToString()));
            Assert.Contains("Dokument-/Belegstatus", tree[0].Children.Cast<object>().Select(item => item.ToString()));
            // The first page is checked twice: its work item is registered under the workflow key,
            // and its view is the one shown in the configuration deck.
            Assert.NotNull(KonfigTool.Content.WorkItems.Get("PeldeRel.Configuration.Workflow.AblagestrukturWorkItem"));
            Assert.Single(main.Controls.Find("deckWorkspaceConfiguration", true)[0].Controls.OfType<AblagestrukturView>());
        }

        [Fact]
        public void UserOfNoneOfTheToolsGroupsIsTurnedAway()
        {
            Assert.NotNull(KonfigTool.Shell);
            var archive = Torderel.PeldeRel.Shared.Interfaces.DmsServiceProvider.GetService<Torderel.PeldeRel.Shared.Saperion.ISaperionApplication>();
            // The environment variable is kept so the finally block can put it back after Prepare,
            // whatever the test's outcome.
            string settings = System.Environment.GetEnvironmentVariable("SAPERION_SETTINGS");
            // Cleared so that the single message asserted below can only come from this start.
            KonfigTool.Messages.Shown.Clear();
            try
            {
                KonfigTool.Prepare("ARCHIV", "Ohne.settings.xml");
                archive.Logout();

                var shell = KonfigTool.StartAnother();

                // The start must show exactly one message, DMS90057, and leave its shell disposed
                // or hidden.
                Assert.Equal("DMS90057", KonfigTool.Messages.Shown.Single().Key);
                Assert.True(shell.IsDisposed || !shell.Visible);
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("SAPERION_SETTINGS", settings);
                archive.Logout();
            }
        }
    }
}
