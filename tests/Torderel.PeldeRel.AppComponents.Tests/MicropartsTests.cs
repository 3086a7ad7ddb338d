/*
 * The note and report dialogs of the microparts as the program's macros call them, shown under
 * Xvfb: the user edits and saves a note; the report of failed documents lists its rows and its
 * Save exports them to HTML and CSV in the folder last used (dms.ini).
 */
using System;
using System.IO;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Presentation.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.NoteDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Xunit;

namespace Torderel.PeldeRel.AppComponents.Tests
{
    /// <summary>
    /// Drives the note dialog and the report dialog through their services with a scripted user.
    /// Each test registers a Ui.WhenShown action before the blocking Show call. The action reads
    /// the view's controls and clicks Save. The assertions then check what the view showed, what
    /// the service returned and which files the report wrote to AppComponents.ExportFolder. Dispose
    /// drops any action still waiting and empties the export folder, so a later test's Single()
    /// over the exported files finds only its own file.
    /// </summary>
    public class MicropartsTests : IDisposable
    {
        public void Dispose()
        {
            Ui.Forget();
            // Only files are deleted, not subfolders. The export folder must exist, or GetFiles
            // throws.
            foreach (string file in Directory.GetFiles(AppComponents.ExportFolder))
                File.Delete(file);
        }

        [Fact]
        public void NoteDialog_ShowsTheNote_AndGivesTheSavedText()
        {
            var noteDialog = AppComponents.Service<IDmsNoteDialogService>();
            // Init must report success before the test goes on. Its first argument is the text the
            // view's NoteText is expected to show.
            Assert.True(noteDialog.Init("Bitte prüfen", "12.03.2024 Müller", NoteDialogMode.ModifyExisting));
            // Subject and document number both end up in the view's Header text. The assertions
            // check it with Contains, so the header may hold more than these two values.
            noteDialog.SetBetreff("Rechnung Januar");
            noteDialog.SetDokNr("4711");
            string shownNote = null, shownHeader = null;
            // The action is registered before ShowNotiz because ShowNotiz blocks in the modal
            // dialog's own message loop. The timer fires inside that loop, captures the shown
            // texts, replaces the note and clicks Save.
            Ui.WhenShown<NoteDialogView>(view =>
            {
                shownNote = view.NoteText.Text;
                shownHeader = view.Header.Text;
                view.NoteText.Text = "Geprüft, bitte zahlen";
                view.Save.PerformClick();
            });

            // ShowNotiz returns only after the dialog has closed, so the captured texts and the
            // edited note are available for the assertions below.
            NoteDialogResult result = noteDialog.ShowNotiz(true);

            Assert.Equal("Bitte prüfen", shownNote);
            Assert.Contains("Rechnung Januar", shownHeader);
            Assert.Contains("4711", shownHeader);
            Assert.Equal(NoteDialogResult.Save, result);
            // The service's NoteText gives the text edited in the view, not the text passed to
            // Init.
            Assert.Equal("Geprüft, bitte zahlen", noteDialog.NoteText);
        }

        [Fact]
        public void ReportDialog_ListsTheRows_AndSaveExportsThemToHtmlAndCsv()
        {
            var report = AppComponents.Service<IDmsReportDialogService>();
            // Init sets up 2 columns, so the column indexes used below are 0 and 1.
            Assert.True(report.Init("Papierkorb", 2));
            Assert.True(report.SetColHeaderText(0, "Dokument"));
            Assert.True(report.SetColHeaderText(1, "Grund"));
            // The two AddReportItem calls fill columns 0 and 1 of one row, which the view shows as
            // Items[0].
            Assert.True(report.AddReportItem(0, "4711"));
            Assert.True(report.AddReportItem(1, "von Müller geöffnet"));
            report.SetRemarkText("1 Dokument wurde nicht verschoben.");
            string[] row = null;
            string remark = null;
            Ui.WhenShown<ReportDialogView>(view =>
            {
                // A ListViewItem's SubItems include the item's own text as the first cell, so the
                // array holds every column in order.
                row = view.ReportList.Items[0].SubItems.Cast<System.Windows.Forms.ListViewItem.ListViewSubItem>().Select(cell => cell.Text).ToArray();
                remark = view.Remark.Text;
                view.Save.PerformClick();
            });

            Assert.True(report.ShowReport(true));

            Assert.Equal(new[] { "4711", "von Müller geöffnet" }, row);
            Assert.Equal("1 Dokument wurde nicht verschoben.", remark);
            // Single() depends on Dispose having emptied the folder after the previous test. The
            // CSV is expected next to the HTML, with the same base name.
            string html = Directory.GetFiles(AppComponents.ExportFolder, "*.html").Single();
            Assert.Contains("<td>4711</td>", File.ReadAllText(html));
            // The CSV is read with Encoding.Default, so the umlauts only compare equal if the
            // export writes in that same encoding.
            Assert.Contains("von Müller geöffnet", File.ReadAllText(Path.ChangeExtension(html, ".csv"), System.Text.Encoding.Default));
        }

        [Fact]
        public void ReportDialog_TakesTheHeadersInAnyOrder_AndQuotesACsvValueHoldingTheSeparator()
        {
            var report = AppComponents.Service<IDmsReportDialogService>();
            Assert.True(report.Init("Papierkorb", 2));
            // The headers are set column 1 first, then column 0. The CSV's header line must still
            // list them by column index.
            Assert.True(report.SetColHeaderText(1, "Grund"));
            Assert.True(report.SetColHeaderText(0, "Dokument"));
            Assert.True(report.AddReportItem(0, "4711"));
            // The value contains the CSV separator ';', so the export has to wrap it in double
            // quotes. The value in column 0 stays unquoted.
            Assert.True(report.AddReportItem(1, "geöffnet von Müller; Otto"));
            Ui.WhenShown<ReportDialogView>(view => view.Save.PerformClick());

            Assert.True(report.ShowReport(true));

            string csv = Directory.GetFiles(AppComponents.ExportFolder, "*.csv").Single();
            // Exactly two lines are expected, the header and the one row. Only the second cell of
            // the row is quoted.
            Assert.Equal(new[] { "Dokument;Grund", "4711;\"geöffnet von Müller; Otto\"" }, File.ReadAllLines(csv, System.Text.Encoding.Default));
        }
    }
}
