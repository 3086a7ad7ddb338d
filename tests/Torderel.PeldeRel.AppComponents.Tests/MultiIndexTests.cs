/*
 * The multi-index run as the archive client's result list starts it (ShowMultiIndexMask), with the
 * fields of the app components' own multi-index logic plug-in (its setup as shipped) and the run in
 * the foreground (the processing setup of the run): the user picks a field of the dialog, gives its
 * value and indexes; the selected documents, or all documents of the searched mask, then carry it.
 * A document that cannot be saved is reported as failed, and the others are indexed. A field with
 * a lookup table in the archive offers the rows of that table as its values.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.Messages;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.Presentation.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;
using Xunit;

namespace Torderel.PeldeRel.AppComponents.Tests
{
    /// <summary>
    /// Runs the multi-index dialog service end to end inside a rolled-back test. The constructor
    /// writes the plug-in setup files into the settings folder. IndexWith queues a scripted user
    /// for the dialog, and ShowMultiIndexMask fixes the reply to the service's question before
    /// calling it. After the run, each test reads its own archived documents back and checks their
    /// fields, the message keys shown and, on failure, the rows of the report dialog.
    /// </summary>
    public class MultiIndexTests : RolledBackTest
    {
        public MultiIndexTests()
        {
            const string OwnPlugIn = "Torderel.PeldeRel.AppComponents.MultiIndexLogic.PlugIn";
            string configuration = Path.Combine(AppComponents.Settings, "Configuration");
            string bin = Path.GetDirectoryName(typeof(MultiIndexTests).Assembly.Location);
            // CreateDirectory does nothing when the folder already exists, and Copy overwrites, so
            // each test instance can repeat this setup.
            Directory.CreateDirectory(Path.Combine(configuration, OwnPlugIn));
            // The partner setup is copied from the build output, so the fields the dialog offers
            // come from the shipped configuration.
            File.Copy(Path.Combine(bin, "Configuration", OwnPlugIn, "DmsMultiIndexPartnerSetup.xml"), Path.Combine(configuration, OwnPlugIn, "DmsMultiIndexPartnerSetup.xml"), true);
            Directory.CreateDirectory(Path.Combine(configuration, "Torderel.PeldeRel.AppComponents.MultiIndexDialog.PlugIn"));
            // With Background false the run is expected to finish within the ShowMultiIndexMask
            // call, so the test can read the indexed documents right after it returns.
            File.WriteAllText(Path.Combine(configuration, "Torderel.PeldeRel.AppComponents.MultiIndexDialog.PlugIn", "DmsMultiIndexProcessingSetup.xml"),
                "<MultiIndexProcessing><Background>false</Background></MultiIndexProcessing>");
        }

        /// <summary>Picks the field, gives its value (typed, or the list entry of that text), adds it and indexes.</summary>
        private static void IndexWith(string physicalName, string value)
        {
            Ui.WhenShown<MultiIndexDialogView>(view =>
            {
                // Single requires exactly one field in the list with this physical name.
                view.Fields.SelectedItem = view.Fields.Items.OfType<MultiIndexField>().Single(field => field.PhysicalName == physicalName);
                view.Value.Text = value;
                // SelectedItem becomes the entry whose ToString equals the value, or null when no
                // entry matches. This way a lookup field gets its list entry, while a free-text
                // field keeps the typed text.
                view.Value.SelectedItem = view.Value.Items.Cast<object>().FirstOrDefault(item => item.ToString() == value);
                // Add takes the field and value into the run and Index starts it. DoEvents then
                // lets pending messages be handled before Ui closes the dialog if it is still
                // open.
                view.Add.PerformClick();
                view.Index.PerformClick();
                Application.DoEvents();
            });
        }

        private static bool ShowMultiIndexMask(MultiIndexRequestData request, MessageResult answer)
        {
            // Answer is the reply the message service gives to the service's question. The finally
            // block resets it to OK so later calls are not affected.
            AppComponents.Messages.Answer = answer;
            try
            {
                return AppComponents.Service<IDmsMultiIndexDialogService>().ShowMultiIndexMask(request);
            }
            finally
            {
                AppComponents.Messages.Answer = MessageResult.OK;
            }
        }

        [Fact]
        public void SelectedDocuments_GetTheValue()
        {
            // Three documents are archived with the same subject but only two are selected, so the
            // third shows that an unselected document keeps its value.
            IDocument first = Archive.Archived(Archive.Number(), "Entwurf"), second = Archive.Archived(Archive.Number(), "Entwurf"), other = Archive.Archived(Archive.Number(), "Entwurf");
            IndexWith("BETREFF", "Rechnung geprüft");

            // The user answers Yes to "only the 2 selected documents?".
            Assert.True(ShowMultiIndexMask(new MultiIndexRequestData
            {
                ArchiveName = "I_ARCHIV", AllDocumentsCount = 3, SelectedDocumentsCount = 2, SelectedDocuments = first.Uid + ";" + second.Uid
            }, MessageResult.Yes));

            // Both selected documents must carry the new subject, while the third still has its
            // archived one.
            Assert.Equal(new[] { "Rechnung geprüft", "Rechnung geprüft", "Entwurf" }, new[] { first, second, other }.Select(document => Archive.Stored(document).GetProperty("BETREFF")));
            // The indexed document is also expected to carry a revision comment in SvRevComment.
            Assert.Equal("Massenindexierung durchgeführt!", Archive.Stored(first).GetProperty("SvRevComment"));
            // Only the key DMS89006 is checked, not the message text.
            Assert.Contains(AppComponents.Messages.Shown, message => message.Key == "DMS89006");
        }

        [Fact]
        public void AllDocumentsOfTheMask_GetTheValueOfTheList()
        {
            // The unique suffixes keep the subject and state apart from other rows, so the mask
            // search finds just these two documents and the state is new in the lookup table.
            string subject = "Akte " + AppComponents.Unique(8), state = "Geprüft " + AppComponents.Unique(4);
            // The state row is inserted inside the test's transaction. The random id ranges from
            // 100000 to 899999, since Next's upper bound is exclusive.
            AppComponents.Sql("INSERT INTO N_DOKU_STATUS (DOKU_STATUS_ID, DOKU_STATUS_BEZ, SYSINDEXSTATE) VALUES (@id, @name, 0)", "@id", new Random().Next(100000, 900000), "@name", state);
            IDocument first = Archive.Archived(Archive.Number(), subject), second = Archive.Archived(Archive.Number(), subject);
            IMask mask = Archive.Client.OpenQuery("I_ARCHIV", "Archiv");
            // No documents are selected in the request below, so the run indexes what this search
            // found in the mask.
            mask.SearchSql("BETREFF = '" + subject + "'", false);
            IndexWith("DOKU_STATUS", state);

            // AllDocumentsCount 2 matches the two documents found. The OK answer is the default
            // reply.
            Assert.True(ShowMultiIndexMask(new MultiIndexRequestData { ArchiveName = "I_ARCHIV", Mask = mask, AllDocumentsCount = 2 }, MessageResult.OK));

            Assert.Equal(new[] { state, state }, new[] { first, second }.Select(document => Archive.Stored(document).GetProperty("DOKU_STATUS")));
        }

        [Fact]
        public void LookupField_OffersTheRowsOfItsLookupTable()
        {
            // The two priorities are inserted in this order, and the offered list is compared to
            // them in the same order.
            string[] priorities = { "hoch " + AppComponents.Unique(4), "normal " + AppComponents.Unique(4) };
            foreach (string priority in priorities)
            {
                IDocument row = Archive.Client.CreateDoc();
                row.Dbname = "N_PRIORITAET";
                row.SetProperty("PRIORITAET_BEZ", priority);
                // Each lookup row is stored as a document of table N_PRIORITAET. If storing fails,
                // the client's last error becomes the assertion message.
                Assert.True(row.Store(), row.LastErrorMsg);
            }
            string[] fields = null, offered = null;
            // The action only reads the field list and the values offered for the selected field.
            // It clicks nothing, and Ui closes the dialog afterwards.
            Ui.WhenShown<MultiIndexDialogView>(view =>
            {
                fields = view.Fields.Items.OfType<MultiIndexField>().Select(field => field.DisplayName).ToArray();
                view.Fields.SelectedItem = view.Fields.Items.OfType<MultiIndexField>().Single(field => field.PhysicalName == "PRIORITAET");
                // Selecting the field is expected to fill Value's items from the lookup table at
                // once, so they can be read right here.
                offered = view.Value.Items.Cast<object>().Select(item => item.ToString()).ToArray();
            });

            // The return value is not checked, since the test only looks at what the dialog
            // offered for archive I_KAMMER.
            ShowMultiIndexMask(new MultiIndexRequestData { ArchiveName = "I_KAMMER", AllDocumentsCount = 1 }, MessageResult.OK);

            Assert.Equal(new[] { "Priorität" }, fields);
            // Equal compares in order, so the offered list must hold exactly the two inserted
            // rows, in insertion order.
            Assert.Equal(priorities, offered);
        }

        [Fact]
        public void DocumentHeldByAnotherUser_IsReportedAsFailed_AndTheOthersAreIndexed()
        {
            IDocument held = Archive.Archived(Archive.Number(), "Entwurf"), free = Archive.Archived(Archive.Number(), "Entwurf");
            Archive.HeldByMueller(held);
            string[] failed = null;
            // This action is registered before the run so it can catch the report dialog. It
            // collects column 1 of each row, which is compared with the document number.
            Ui.WhenShown<ReportDialogView>(view => failed = view.ReportList.Items.Cast<ListViewItem>().Select(row => row.SubItems[1].Text).ToArray());
            IndexWith("BETREFF", "Rechnung geprüft");

            ShowMultiIndexMask(new MultiIndexRequestData
            {
                ArchiveName = "I_ARCHIV", AllDocumentsCount = 2, SelectedDocumentsCount = 2, SelectedDocuments = held.Uid + " " + free.Uid
            }, MessageResult.Yes);

            // The held document keeps its subject while the free one is indexed, so one failure
            // does not stop the run.
            Assert.Equal(new[] { "Entwurf", "Rechnung geprüft" }, new[] { held, free }.Select(document => Archive.Stored(document).GetProperty("BETREFF")));
            Assert.Equal(new[] { held.GetProperty("DOKU_NR") }, failed);
            // The last DMS89007 message carries the value 1, which matches the one failed
            // document.
            Assert.Equal(new object[] { 1 }, AppComponents.Messages.Shown.Last(message => message.Key == "DMS89007").Value);
        }
    }
}
