/*
 * The recycle bin of the archive as the result list's actions run its work items: the selected
 * documents are moved to the recycle bin, restored from it or deleted for good, each with an audit
 * record in the DMS database; a document held by another user stays, and the report of the run
 * says why; a document that is not in the recycle bin is neither restored nor purged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.Messages;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Presentation.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.DocumentActions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DocumentActions;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion;
using Xunit;

namespace Torderel.PeldeRel.AppComponents.Tests
{
    /// <summary>
    /// Calls the recycle-bin work items of the document actions directly and checks two things: the
    /// stored documents' SYSINDEXSTATE and the data-quality records each action writes. Records are
    /// found by change key, by the user from Archive.Users and by a modify date after start, so
    /// only rows written during this test count. Selected builds a request for documents picked in
    /// the result list, while other calls pass UNIQUE_DOK_ID values directly. Message answers are
    /// set per test and reset to OK afterwards.
    /// </summary>
    public class RecycleBinTests : RolledBackTest
    {
        private readonly int user;
        /// <summary>
        /// Start is set one second before construction, so a record stamped in the same second as
        /// the test's start still passes the ModifyDate &gt; start filter.
        /// </summary>
        private readonly DateTime start = DateTime.Now.AddSeconds(-1);

        public RecycleBinTests()
        {
            // This id is passed as the acting user to the work items and used again in the record
            // filter.
            user = Archive.Users();
        }

        private static T WorkItem<T>()
        {
            // Each call looks up the work item by its interface under the root work item.
            return AppComponents.Service<IWorkItemManager>().GetWorkItem<T>(AppComponents.RootWorkItem);
        }

        private static MultiIndexRequestData Selected(params IDocument[] documents)
        {
            // UseOnlySelected is true and the uids are joined with ';'. For example, two documents
            // give "uid1;uid2" with a count of 2.
            return new MultiIndexRequestData
            {
                ArchiveName = "I_ARCHIV", UseOnlySelected = true, SelectedDocumentsCount = documents.Length,
                SelectedDocuments = string.Join(";", documents.Select(document => document.Uid))
            };
        }

        private List<IDataQualityInfo> Records(string changeKey)
        {
            // All three conditions narrow the result to this test's records with one change key.
            return AppComponents.Service<IDmsDataModelAccessService>().AsDataModelAccess<IDataQualityInfo>()
                .Read(dq => dq.ChangeKey == changeKey && dq.ModifyUserId == user && dq.ModifyDate > start).ToList();
        }

        private static string State(IDocument document)
        {
            // The null-conditional gives null when the document is no longer stored, as after a
            // purge.
            return Archive.Stored(document)?.GetProperty("SYSINDEXSTATE");
        }

        [Fact]
        public void Delete_MovesTheSelectedDocumentsToTheRecycleBin_WithARecordEach()
        {
            IDocument first = Archive.Archived(Archive.Number(), "Rechnung"), second = Archive.Archived(Archive.Number(), "Mahnung");

            WorkItem<IDmsDeleteServiceWorkItem>().MoveDocumentsToRecyclebin(Selected(first, second), user, "I_ARCHIV");

            // Both moved documents are expected to have state 65535. A document that was not
            // moved, or was restored, shows 0 in the tests below.
            Assert.Equal(new[] { "65535", "65535" }, new[] { State(first), State(second) });
            List<IDataQualityInfo> records = Records("DeleteDocument");
            // Records come back in no set order, so both sides are sorted before the document
            // numbers are compared.
            Assert.Equal(new[] { first.GetProperty("DOKU_NR"), second.GetProperty("DOKU_NR") }.OrderBy(n => n), records.Select(r => r.OldValuesDictionary["DOKU_NR"]).OrderBy(n => n));
            Assert.All(records, record => Assert.Equal(0, record.State));
            // The new values of each record are expected to hold OCR as SYSMODIFYUSER.
            Assert.All(records, record => Assert.Equal("OCR", record.NewValuesDictionary["SYSMODIFYUSER"]));
        }

        /// <summary>
        /// Each row gives the action, the answer, whether QueryDocumentList goes on, and the
        /// UseOnlySelected left in the request. For example, Yes keeps only the 2 selected of 5
        /// documents, No goes on with all 5, and Cancel stops and leaves the flag as it was.
        /// </summary>
        [Theory]
        [InlineData("Delete", MessageResult.Yes, true, true)]
        [InlineData("Delete", MessageResult.No, true, false)]
        [InlineData("Delete", MessageResult.Cancel, false, true)]
        [InlineData("Purge", MessageResult.No, true, false)]
        [InlineData("Restore", MessageResult.No, true, false)]
        public void Prerequisites_AskWhetherOnlyTheSelectedDocuments_NoGoesOnWithAllDocuments(string action, MessageResult answer, bool goesOn, bool onlySelected)
        {
            var request = new MultiIndexRequestData { ArchiveName = "I_ARCHIV", AllDocumentsCount = 5, SelectedDocumentsCount = 2, UseOnlySelected = true };
            // The work item's name is built from the action, so Delete gives
            // DeletePrerequisitesWorkitem. It is then cast to the shared prerequisites interface.
            var prerequisites = (IDmsPrerequisitesBaseWorkItem)AppComponents.Service<IWorkItemManager>().GetWorkItem(AppComponents.RootWorkItem, "Torderel.PeldeRel.AppComponents.DocumentActions." + action + "PrerequisitesWorkitem");
            AppComponents.Messages.Answer = answer;
            try
            {
                Assert.Equal(goesOn, prerequisites.QueryDocumentList(request));
            }
            finally
            {
                AppComponents.Messages.Answer = MessageResult.OK;
            }
            // The flag starts out true, so a false value here can only come from the No answer.
            Assert.Equal(onlySelected, request.UseOnlySelected);
        }

        [Fact]
        public void Restore_PutsTheDocumentBackFromTheRecycleBin()
        {
            IDocument document = Archive.Archived(Archive.Number(), "Vertrag");
            // This overload takes UNIQUE_DOK_ID values and first moves the document into the
            // recycle bin.
            WorkItem<IDmsDeleteServiceWorkItem>().MoveDocumentsToRecyclebin(new[] { document.GetProperty("UNIQUE_DOK_ID") }, user, "I_ARCHIV");
            // The report is passed by ref, and the restore fills its headers and rows.
            var report = new ReportContextContainer();

            WorkItem<IDmsRestoreServiceWorkItem>().RemoveDocumentsFromRecyclebin(Selected(document), user, "I_ARCHIV", ref report);

            Assert.Equal("0", State(document));
            // The restored document is expected to carry a revision comment that names the acting
            // user.
            Assert.Equal("Dokument aus dem Papierkorb wiederhergestellt - Scanner, Otto", Archive.Stored(document).GetProperty("SvRevComment"));
            Assert.Equal(new[] { "Dokumentnummer", "Fehlertext" }, report.HeaderText);
            // A successful restore leaves the headers set and adds no row.
            Assert.Empty(report.ColumnTextsPerRow);
        }

        [Fact]
        public void Purge_DeletesTheDocumentOfTheRecycleBinForGood()
        {
            IDocument document = Archive.Archived(Archive.Number(), "Angebot");
            string[] ids = { document.GetProperty("UNIQUE_DOK_ID") };
            WorkItem<IDmsDeleteServiceWorkItem>().MoveDocumentsToRecyclebin(ids, user, "I_ARCHIV");

            WorkItem<IDmsPurgeServiceWorkItem>().PurgeDocumentsFromRecyclebin(ids, user, "I_ARCHIV");

            // A null here shows the document is gone from the archive.
            Assert.Null(Archive.Stored(document));
            // The purge record has state 10, while a move records 0 and a failed action 11 in the
            // other tests.
            Assert.Equal(10, Records("PurgeDocument").Single().State);
        }

        [Fact]
        public void Delete_OfADocumentHeldByAnotherUser_LeavesIt_AndTheReportSaysWhy()
        {
            IDocument document = Archive.Archived(Archive.Number(), "Bescheid");
            Archive.HeldByMueller(document);
            string[] row = null;
            // The action is registered before the calls below because the report dialog opens in
            // ShowReportDialogForCurrentWorkflow.
            Ui.WhenShown<ReportDialogView>(view => row = view.ReportList.Items[0].SubItems.Cast<System.Windows.Forms.ListViewItem.ListViewSubItem>().Select(cell => cell.Text).ToArray());

            // The move fails for the held document. The report work item then gets the same user,
            // start time and archive that the record filter uses.
            WorkItem<IDmsDeleteServiceWorkItem>().MoveDocumentsToRecyclebin(new[] { document.GetProperty("UNIQUE_DOK_ID") }, user, "I_ARCHIV");
            ((IDmsReportBaseWorkItem)AppComponents.Service<IWorkItemManager>().GetWorkItem(AppComponents.RootWorkItem, "Torderel.PeldeRel.AppComponents.DocumentActions.DeleteReportDialogWorkitem"))
                .ShowReportDialogForCurrentWorkflow(user, start, "I_ARCHIV");

            // State 0 shows the held document was not moved.
            Assert.Equal("0", State(document));
            Assert.Equal(11, Records("DeleteDocument").Single().State);
            Assert.Equal(document.GetProperty("DOKU_NR"), row[0]);
            // StartsWith is used because the error text may go on after the holder's name.
            Assert.StartsWith("Dokument ist im Zugriff durch Müller, Hans", row[1]);
        }

        [Fact]
        public void Delete_OfADocumentHeldByAUserUnknownToTheDms_LeavesIt_AndGoesOnWithTheNext()
        {
            IDocument held = Archive.Archived(Archive.Number(), "Bescheid"), other = Archive.Archived(Archive.Number(), "Rechnung");
            Archive.HeldByMueller(held);
            // The holder's row is deleted inside the transaction. The message then shows the raw
            // name instead of the full name seen in the test above.
            AppComponents.Sql("DELETE FROM XSUSR_Schema WHERE VOLLNAME = 'MUELLER'");

            WorkItem<IDmsDeleteServiceWorkItem>().MoveDocumentsToRecyclebin(new[] { held.GetProperty("UNIQUE_DOK_ID"), other.GetProperty("UNIQUE_DOK_ID") }, user, "I_ARCHIV");

            // The second document is still moved, so a holder unknown to the DMS does not stop the
            // loop.
            Assert.Equal(new[] { "0", "65535" }, new[] { State(held), State(other) });
            Assert.StartsWith("Dokument ist im Zugriff durch MUELLER", Records("DeleteDocument").Single(record => record.State == 11).Message);
        }

        [Fact]
        public void DocumentNotInTheRecycleBin_IsNeitherRestoredNorPurged()
        {
            IDocument document = Archive.Archived(Archive.Number(), "Notiz");
            string[] ids = { document.GetProperty("UNIQUE_DOK_ID") };
            var report = new ReportContextContainer();

            // Both calls get the id of a document that was never moved to the recycle bin.
            WorkItem<IDmsRestoreServiceWorkItem>().RemoveDocumentsFromRecyclebin(ids, user, "I_ARCHIV", ref report);
            WorkItem<IDmsPurgeServiceWorkItem>().PurgeDocumentsFromRecyclebin(ids, user, "I_ARCHIV");

            // The restore's failure appears as the last cell of its single report row, with the id
            // written into the text.
            Assert.Equal("Dokument " + ids[0] + " ist nicht ladbar oder nicht mehr im Papierkorb", report.ColumnTextsPerRow.Single().Last());
            Assert.Equal("0", State(document));
            // The purge writes no error to a report; its failure shows only as a record with state
            // 11 and the id among its old values.
            IDataQualityInfo purge = Records("PurgeDocument").Single();
            Assert.Equal(11, purge.State);
            Assert.Equal(ids[0], purge.OldValuesDictionary["UNIQUE_DOK_ID"]);
        }
    }
}
