/*
 * The picker dialogs as the host runs them by their work item key, shown under Xvfb: the user
 * searches the DMS records and picks one, which the caller's context then holds; a search with
 * more hits than the caller allows shows none and says so.
 */
using System.Linq;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.Presentation.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DataBrowseDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Xunit;

namespace Torderel.PeldeRel.AppComponents.Tests
{
    public class DataBrowseDialogTests : RolledBackTest
    {
        /// <summary>
        /// Work item key under which the host keeps the client picker; Picker looks it up by this
        /// key below the root work item.
        /// </summary>
        private const string ClientPicker = "Torderel.PeldeRel.AppComponents.DataBrowseDialog.ClientDataBrowseWorkitem";

        /// <summary>
        /// Shared prefix of both clients' names, unique for each test instance, so a search for it
        /// hits exactly the two clients the constructor inserts and no other client of the
        /// database.
        /// </summary>
        private readonly string name = "Bäckerei " + AppComponents.Unique(8);

        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with its own two clients,
        /// named with the prefix followed by Nord and Süd.
        /// </summary>
        public DataBrowseDialogTests()
        {
            var clients = AppComponents.Service<IClientPersistenceService>();
            foreach (string branch in new[] { "Nord", "Süd" })
            {
                var client = DmsServiceProvider.GetDto<IClient>();
                client.Number = AppComponents.Unique(8);
                client.Name = name + " " + branch;
                clients.InsertClient(client);
            }
        }

        private static IDataBrowseWorkitem Picker(string key)
        {
            // The cast holds only for keys whose work item implements IDataBrowseWorkitem.
            return (IDataBrowseWorkitem)AppComponents.Service<IWorkItemManager>().GetWorkItem(AppComponents.RootWorkItem, key);
        }

        [Fact]
        public void ClientPicker_FindsTheClientsOfTheSearch_AndGivesThePickedOne()
        {
            var context = new BrowseDialogContextInfo();
            string[] found = null;
            // The handler is registered before ShowDataBrowseDialog shows the dialog; it drives
            // the dialog like a user and copies what it shows into locals, which the asserts check
            // after the dialog is closed.
            Ui.WhenShown<DataBrowseDialogView>(view =>
            {
                view.Filter.Text = name;
                view.Search.PerformClick();
                // The third column of each row holds the client's name, in the order the dialog
                // lists the rows.
                found = view.Rows.Items.Cast<System.Windows.Forms.ListViewItem>().Select(row => row.SubItems[2].Text).ToArray();
                view.Rows.Items[1].Selected = true;
                view.Ok.PerformClick();
            });

            Picker(ClientPicker).ShowDataBrowseDialog(ref context);

            // Sorting before the comparison keeps the test independent of the dialog's row order;
            // the pick is compared with found[1], the row that was selected, whatever name it
            // holds.
            Assert.Equal(new[] { name + " Nord", name + " Süd" }, found.OrderBy(text => text));
            Assert.Equal(found[1], ((IClient)context.ResultDto).Name);
        }

        [Fact]
        public void ClientPicker_WithMoreHitsThanAllowed_ShowsNoneAndSaysSo()
        {
            // CountThreshold 1 against two hits: 2 exceeds 1, so the dialog lists no row and shows
            // its message instead.
            var context = new BrowseDialogContextInfo { CountThreshold = 1 };
            int rows = -1;
            string message = null;
            Ui.WhenShown<DataBrowseDialogView>(view =>
            {
                view.Filter.Text = name;
                view.Search.PerformClick();
                rows = view.Rows.Items.Count;
                message = view.Message.Text;
            });

            Picker(ClientPicker).ShowDataBrowseDialog(ref context);

            Assert.Equal(0, rows);
            Assert.Contains("zu viele", message);
            // Nothing was picked, so the context keeps a null result.
            Assert.Null(context.ResultDto);
        }

        [Fact]
        public void ClientPicker_NarrowedAfterTooManyHits_ShowsTheRowsWithoutTheMessage()
        {
            var context = new BrowseDialogContextInfo { CountThreshold = 1 };
            int rows = -1;
            string message = null;
            Ui.WhenShown<DataBrowseDialogView>(view =>
            {
                view.Filter.Text = name;
                view.Search.PerformClick();
                // The narrower filter matches only the Nord client, one hit and within the
                // threshold of 1, so the row comes back and the message of the first search must
                // be cleared, as the asserts check.
                view.Filter.Text = name + " Nord";
                view.Search.PerformClick();
                rows = view.Rows.Items.Count;
                message = view.Message.Text;
            });

            Picker(ClientPicker).ShowDataBrowseDialog(ref context);

            Assert.Equal(1, rows);
            Assert.Equal(string.Empty, message);
        }
    }
}
