/*
 * The jobs of the receipt-booking plug-in as the accounting host runs them by key and interface:
 * import of an index file into the archive, display of an archived receipt, booking with the
 * receipt list, the booking data of the selected receipt and the marking of booked receipts, the
 * settings dialogs; then the rules and error paths they rest on.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using PeldeRel.PlugIn.Dibu.Presentation;
using Torderel.Arbeitsplatz.Shell;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Messages;
using Torderel.Framework.SettingsModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.PeldeRel.PlugIn.Dibu.Business;
using Xunit;

namespace PeldeRel.PlugIn.Dibu.Tests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so each test gets its own workplace and client
    /// rows from the field initializer and constructor, and Dispose then removes them. Settings
    /// written through StoreSettings are not undone, so each test that needs booking settings
    /// writes them itself.
    /// </summary>
    public class WorkflowTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the workplace already exists when
        /// AddRows receives it.
        /// </summary>
        private readonly Workplace workplace = Dibu.Start();
        private readonly string client;

        public WorkflowTests()
        {
            // The returned client is passed as a string to Import and also parsed with int.Parse
            // into ZmsdNumber, so it has to hold a number.
            client = Dibu.AddRows(workplace);
        }

        public void Dispose()
        {
            // The rows are removed with the same client the constructor got. The forms are then
            // disposed from a ToList snapshot, so the loop does not walk the live OpenForms
            // collection that disposing may change.
            Dibu.RemoveRows(workplace, client);
            foreach (Form window in Application.OpenForms.Cast<Form>().ToList())
                window.Dispose();
        }

        private static string NewId()
        {
            // The archive is queried by id alone, so a fresh GUID for each receipt keeps the tests
            // and runs apart.
            return Guid.NewGuid().ToString();
        }

        [Fact]
        public void Import_ArchivesTheReceiptsOfTheIndexFileAsReceiptsOfTheClient()
        {
            string id = NewId();

            Dibu.Import(workplace, client, Dibu.IndexFile(id, "RE 17", "Skonto"));

            ISaperionAccessController archive = Dibu.Archive(workplace);
            Assert.True(archive.IsArchivContainDocument("I_BELEG", id));
            var values = archive.GetDibuIndexData("I_BELEG", id);
            // Only the number "RE 17" comes from this test. The date, gross amount and currency in
            // the packed string of names and quoted values come from the index file that IndexFile
            // writes.
            Assert.Equal("BelegDatum \"03.02.2024\" BelegNr \"RE 17\" BetragBrutto \"119,50\" Waehrung \"EUR\"", values["TorderelInfo"]);
            Assert.Equal("Skonto", values["Notiz"]);
            string fileName = null, path = null;
            // The file name comes back through the ref argument, and Assert.Single requires
            // exactly one entry in the returned collection.
            Assert.Single(archive.GetDocumentPath(id, "I_BELEG", ref fileName, ref path, true));
            Assert.EndsWith("Beleg0.png", fileName);
        }

        [Fact]
        public void Import_RevisesAReceiptThatIsArchivedAlready()
        {
            string id = NewId();
            Dibu.Import(workplace, client, Dibu.IndexFile(id, "RE 1", "erste"));

            // The second import uses the same id. The checks expect the number and note of that
            // second import, not a second document.
            Dibu.Import(workplace, client, Dibu.IndexFile(id, "RE 2", "zweite"));

            var values = Dibu.Archive(workplace).GetDibuIndexData("I_BELEG", id);
            Assert.Contains("BelegNr \"RE 2\"", values["TorderelInfo"]);
            Assert.Equal("zweite", values["Notiz"]);
        }

        [Fact]
        public void Import_RefusesAMissingIndexFileAndReportsAReceiptOfAnUnknownClient()
        {
            // The plug-in is fetched by its key and run as a WorkItem before its interface is
            // used, the same order every test here follows.
            var import = (IDibuImport)Dibu.PlugIn(workplace, "Import");
            ((WorkItem)import).Run();

            // Assert.Throws matches the exact type. A missing file must raise the plug-in's
            // DibuException, while an unknown client must raise a plain Exception carrying the DMS
            // message.
            Assert.Throws<DibuException>(() => import.Import("/nonexistent/DMSImport.xml", client));
            var error = Assert.Throws<Exception>(() => import.Import(Dibu.IndexFile(NewId(), "RE 3", ""), "unbekannt"));
            Assert.Contains("Der Mandant 'unbekannt' existiert nicht in DMS.", error.Message);
        }

        [Fact]
        public void Anzeige_ShowsAnArchivedReceiptWithItsNoteInTheViewer()
        {
            string id = NewId();
            Dibu.Import(workplace, client, Dibu.IndexFile(id, "RE 4", "Bitte prüfen"));
            var anzeige = (IDibuAnzeige)Dibu.PlugIn(workplace, "Anzeige");
            ((WorkItem)anzeige).Run();

            Assert.True(anzeige.DocumentExists(id));
            Assert.False(anzeige.DocumentExists(NewId()));
            // Both an id that was never imported and an empty string count as absent.
            Assert.False(anzeige.DocumentExists(string.Empty));
            anzeige.ShowBeleg(id);
            // The view's WinForms control comes through PlatformObject and is shown, and the later
            // checks search its child controls.
            var detail = (Control)anzeige.BelegDetail.PlatformObject;
            Dibu.Show(detail);

            // WaitFor lets the check pass once the label has been filled. The ?. keeps the
            // condition false instead of throwing while Find still returns null.
            Assert.True(Dibu.WaitFor(() => Dibu.Find<Label>(detail, label => label.Name == "Note")?.Text == "Bitte prüfen"));
            Assert.Contains("Dokumenteigenschaften", Dibu.Find<ToolStrip>(detail, strip => true).Items.Cast<ToolStripItem>().Select(item => item.Text));
            // In the display job the toolbar offers document properties but not the booking
            // command, which only the Buchen job's detail offers.
            Assert.DoesNotContain("Als gebucht markieren", Dibu.Find<ToolStrip>(detail, strip => true).Items.Cast<ToolStripItem>().Select(item => item.Text));
        }

        [Fact]
        public void Buchen_ListsTheReceiptsOfTheClientAndMarksTheSelectedOneAsBooked()
        {
            string first = NewId(), second = NewId();
            // IndexFile takes one id, number and note triple for each receipt, so this file holds
            // two receipts.
            Dibu.Import(workplace, client, Dibu.IndexFile(first, "RE 5", "", second, "RE 6", ""));
            // The keys are upper-cased because idOfRow upper-cases the grid value, so the lookup
            // does not depend on case.
            var numbers = new System.Collections.Generic.Dictionary<string, string> { { first.ToUpperInvariant(), "RE 5" }, { second.ToUpperInvariant(), "RE 6" } };
            StoreSettings();
            var buchen = (IDibuBuchen)Dibu.PlugIn(workplace, "Buchen");
            IDocumentData selected = null;
            // The handler is attached before Run so the first selection is not missed. selected
            // holds the data of the latest event.
            buchen.SelectedDocumentChanged += (sender, e) => selected = e.Data;
            // The client number parsed here has to be valid; with 0, Run ends the work item (see
            // the test below).
            buchen.ContextData = new ContextData { ZmsdNumber = int.Parse(client) };
            ((WorkItem)buchen).Run();
            var overview = (Control)buchen.BelegUebersicht.PlatformObject;
            Dibu.Show(overview);
            Dibu.Show((Control)buchen.BelegDetail.PlatformObject);

            DataGridView list = null;
            // The assignment inside the lambda keeps the first visible grid with rows in list for
            // the rest of the test.
            Assert.True(Dibu.WaitFor(() => (list = Dibu.Find<DataGridView>(overview, grid => grid.Visible && grid.Rows.Count > 0)) != null));
            // Rows are matched to receipts through UNIQUE_DOK_ID, not by position, so numbers
            // gives the expected Belegfeld1 for whichever receipt lands in row 0.
            Func<int, string> idOfRow = row => Convert.ToString(list.Rows[row].Cells["UNIQUE_DOK_ID"].Value).ToUpperInvariant();
            list.CurrentCell = list.Rows[0].Cells[0];
            Assert.True(Dibu.WaitFor(() => selected?.DocumentId == idOfRow(0)));
            Assert.Equal(numbers[idOfRow(0)], selected.Belegfeld1);
            // The gross amount "119,50" from the index file arrives as the decimal 119.50.
            Assert.Equal(119.50m, selected.RechBetrag);

            // Forward navigation moves the selection from row 0 to row 1.
            buchen.Navigate(NavigationType.Forward);
            Assert.True(Dibu.WaitFor(() => selected.DocumentId == idOfRow(1)));

            int announced = 0;
            ((Torderel.PeldeRel.PlugIn.Arbeitsplatz.DmsQuickInfoLoader.QuickInfoView)list.Parent).SelectionChangedInGrid += (sender, e) => announced++;
            // Only the row-1 receipt is passed, with today's date, so row 0 keeps "zu buchen".
            buchen.SetGebuchtKennzeichen(new ReadOnlyCollection<BelegDatePair>(new[] { new BelegDatePair(idOfRow(1), DateTime.Today) }));
            Assert.True(Dibu.WaitFor(() => Convert.ToString(list.Rows[1].Cells["BELEG_STATUS"].Value) == "gebucht"));
            Assert.Equal("zu buchen", Convert.ToString(list.Rows[0].Cells["BELEG_STATUS"].Value));
            Assert.Equal(0, announced);
        }

        [Fact]
        public void Buchen_DetailShowsTheRecognisedFieldsAndForwardsTheViewersBookingCommands()
        {
            string id = NewId(), indexFile = Dibu.IndexFile(id, "RE 7", "");
            Dibu.Import(workplace, client, indexFile);
            // The file list points at the Beleg0.png next to the index file, the image the first
            // test finds in the archive.
            var files = new System.Collections.Generic.List<string> { System.IO.Path.Combine(System.IO.Path.GetDirectoryName(indexFile), "Beleg0.png") };
            // Of this TORDEREL_INFO string, only BetragBrutto and BelegNr? become markers, in that
            // order. Belegtyp and PosBetragBrutto produce none.
            Dibu.Archive(workplace).UpdateDiBuDocument(id, files, new System.Collections.Generic.Dictionary<string, string>
            {
                { "TORDEREL_INFO", "Belegtyp RE BetragBrutto 119,50 PosBetragBrutto 0;5;5;40;12 BelegNr? RE-7" }
            }, "I_BELEG");
            StoreSettings();
            var buchen = (IDibuBuchen)Dibu.PlugIn(workplace, "Buchen");
            bool marked = false;
            buchen.AlsGebuchtMarkierenClicked += (sender, e) => marked = true;
            buchen.ContextData = new ContextData { ZmsdNumber = int.Parse(client) };
            ((WorkItem)buchen).Run();
            var overview = (Control)buchen.BelegUebersicht.PlatformObject;
            var detail = (Control)buchen.BelegDetail.PlatformObject;
            Dibu.Show(overview);
            Dibu.Show(detail);

            ListBox markers = null;
            Assert.True(Dibu.WaitFor(() => (markers = Dibu.Find<ListBox>(detail, list => list.Name == "Markers" && list.Items.Count > 0)) != null));
            Assert.Equal(new[] { "Betrag: 119,50", "Belegnummer: RE-7" }, markers.Items.Cast<string>());
            // Single requires exactly one toolbar item with this text. Its click has to reach the
            // AlsGebuchtMarkierenClicked handler.
            Dibu.Find<ToolStrip>(detail, strip => true).Items.Cast<ToolStripItem>().Single(item => item.Text == "Als gebucht markieren").PerformClick();
            Assert.True(marked);
        }

        [Fact]
        public void Buchen_WithoutAValidClientNumberShowsTheErrorAndEnds()
        {
            var buchen = (IDibuBuchen)Dibu.PlugIn(workplace, "Buchen");
            // Run does not throw here. The work item ends as Terminated, and the message appears
            // in ExceptionInfo.Shown.
            buchen.ContextData = new ContextData { ZmsdNumber = 0 };

            ((WorkItem)buchen).Run();

            Assert.Equal(WorkItemStatus.Terminated, ((WorkItem)buchen).Status);
            Assert.Contains(ExceptionInfo.Shown, error => error.Message == "Ungültiger Ordnungsbegriff: 0");
        }

        [Fact]
        public void SettingsDialogs_KeepTheImportStatusAndTheUsersBookingSettings()
        {
            const string Title = "Einstellungen Dokumentenmanagement - Digitale Belege buchen";
            var import = (IDibuImport)Dibu.PlugIn(workplace, "Import");
            ((WorkItem)import).Run();
            // The archive's program INI gets this I_BELEG entry before the import settings dialog
            // is opened.
            Dibu.Archive(workplace).WriteString("DVDDMA", "Application-DI", "I_BELEG", SaperionWriteStringTarget.PROGRAM_INI);
            // The handler is registered before ShowSettingsDialog, the call that opens the window
            // with this title. It picks "gebucht" and presses OK.
            Dibu.WhenOpen(Title, window =>
            {
                var status = Dibu.Find<ComboBox>(window, combo => true);
                status.SelectedIndex = status.Items.IndexOf("gebucht");
                Dibu.Find<Button>(window, button => button.Text == "OK").PerformClick();
            });
            import.ShowSettingsDialog();
            // The chosen import status is read back from the archive's ImportStatus entry in the
            // "TORDEREL DiBu" section.
            Assert.Equal("gebucht", Dibu.Archive(workplace).ReadString("TORDEREL DiBu", "ImportStatus", string.Empty));

            StoreSettings();
            // The same "Buchen" key is cast to IDibuBuchenDms, the interface whose
            // ShowSettingsDialog this test calls.
            var buchen = (IDibuBuchenDms)Dibu.PlugIn(workplace, "Buchen");
            buchen.ContextData = new ContextData { ZmsdNumber = int.Parse(client) };
            ((WorkItem)buchen).Run();
            Dibu.WhenOpen(Title, window =>
            {
                Dibu.Find<CheckBox>(window, box => box.Text == "Belege Archiv anzeigen").Checked = false;
                Dibu.Find<Button>(window, button => button.Text == "OK").PerformClick();
            });
            buchen.ShowSettingsDialog();
            // The dialog's result is read back from the section and file name that StoreSettings
            // wrote. BelegVisible is now off, and StartingQuickInfo reads "Dokumente" although
            // StoreSettings wrote "Belege".
            var stored = new SettingsManager().ReadSettings<DibuSettings>("Torderel.PeldeRel.PlugIn.Dibu.Settings", "Dibu30.Settings", false, NotPresentBehavior.NullValue);
            Assert.False(stored.BelegVisible);
            Assert.Equal("Dokumente", stored.StartingQuickInfo);
        }

        private static void StoreSettings()
        {
            // The tests call this before creating the Buchen plug-in, so it always starts from
            // these values.
            new SettingsManager().WriteSettings("Torderel.PeldeRel.PlugIn.Dibu.Settings", new DibuSettings
            {
                BelegStatusToSet = "gebucht", BelegVisible = true, BelegFilterIdAtStart = "1", DocumentStatusToSet = "erledigt",
                DocumentVisible = true, DocumentFilterIdAtStart = "3", StartingQuickInfo = "Belege", InstalledSzenario = 1
            }, "Dibu30.Settings");
        }
    }
}
