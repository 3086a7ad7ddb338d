/*
 * The transfer services that other parts of the program call for one record: the document tray
 * takes a client with an order over before it files a document, the downstream archiving a client
 * by its number (1 when the run ended without errors), the archive client's mask the client that
 * the user chooses in the master-data system's browsing window.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Interfaces.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation;
using Xunit;

namespace Torderel.PeldeRel.AppComponents.Tests
{
    public class ExternalServicesTests : RolledBackTest
    {
        /// <summary>
        /// Fresh GUIDs for each test instance for the company, its branch and the client, which the
        /// master data links together by these GUIDs.
        /// </summary>
        private readonly string company = Guid.NewGuid().ToString(), branch = Guid.NewGuid().ToString(), client = Guid.NewGuid().ToString();
        /// <summary>
        /// Client number of 8 unique characters and an order year number of 2023 followed by 4
        /// unique characters, so the records of one test do not meet those of another.
        /// </summary>
        private readonly string number = AppComponents.Unique(8), yearNumber = "2023" + AppComponents.Unique(4);

        public ExternalServicesTests()
        {
            // Links client and order to the company and the branch; SubjectGroup carries no GUID
            // here.
            string structure = $"<Company Guid='{company}'/><Branch Guid='{branch}'/><SubjectGroup/>";
            AppComponents.MasterData(
                $"<Company Number='{AppComponents.Unique(4)}' Name='Kanzlei Test' Guid='{company}'><Branches><Branch Number='1' Name='Hauptsitz' Guid='{branch}'/></Branches></Company>" +
                $"<Client Number='{number}' Name='Bäckerei Korn' Guid='{client}'>{structure}</Client>" +
                $"<Order YearNumber='{yearNumber}' Name='Lohn 2023' Guid='{Guid.NewGuid()}'><Client Guid='{client}'/>{structure}<CostCentre/></Order>");
        }

        [Fact]
        public void DocumentTray_TakesTheClientAndTheOrderOver()
        {
            // Client and order are taken over in one call, found by the client's GUID and the
            // order's year number; the asserts then read both back through the persistence
            // services to show that both were stored.
            IOrder order = AppComponents.Service<IDocTrayMasterDataTransferService>().GetClientAndOrder(new Guid(client), yearNumber);

            Assert.Equal("Lohn 2023", order.Name);
            Assert.Equal(yearNumber, AppComponents.Service<IOrderPersistenceService>().GetOrderByYearNumber(yearNumber).YearNumber);
            Assert.Equal(number, AppComponents.Service<IClientPersistenceService>().GetClientByGuid(new Guid(client)).Number);
        }

        [Fact]
        public void DownstreamArchiving_TakesAClientOverByItsNumber()
        {
            Assert.Equal(1, AppComponents.Service<IDownstreamArchivingMasterDataTransferService>().GetClient(number));
            Assert.Equal("Bäckerei Korn", AppComponents.Service<IClientPersistenceService>().GetClientByGuid(new Guid(client)).Name);
        }

        [Fact]
        public void RichClient_TakesTheClientChosenInTheMasterDataSystemOverIntoTheOpenMask()
        {
            // Opening a new document for indexing with the mask Archiv makes that mask the open
            // one; its native object is then handed to the preset service, so the transfer writes
            // into this mask.
            Archive.Client.CreateDoc().Index("Archiv");
            IMask mask = Archive.Client.FindMaskByName("Archiv");
            DmsServiceProvider.GetService<IMaskDataPresetService>().SetCurrentMask(((INativeObjectSupplier)mask).NativeObject);
            Ui.WhenShown<DataGridView>(list =>
            {
                // Single fails unless exactly one row of the browsing list has the test's client
                // number in its first cell; the form's accept button then closes the list with
                // that row chosen.
                list.CurrentCell = list.Rows.Cast<DataGridViewRow>().Single(row => (string)row.Cells[0].Value == number).Cells[0];
                list.FindForm().AcceptButton.PerformClick();
            });

            Assert.True(AppComponents.Service<IRichClientMasterDataTransferService>().GetClient(new RichClientBrowsingOptions()));
            // The chosen client's number lands in the mask's MANDANT_NR control.
            Assert.Equal(number, mask.Controls.Cast<IControl>().Single(control => control.Name == "MANDANT_NR").Value);
        }
    }
}
