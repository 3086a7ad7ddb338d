/*
 * What the view of the tax offices' mask offers beside the fields (see TaxOfficeMask): the months
 * of assessment, the follow-up task the host's task manager gets for a filed document, the check of
 * the client's data by the master-data system (VGS), the field a listed message is about, and the
 * viewer's highlights of the values the analyser found, when the tray names the field chosen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PeldeRel.Dokumentekorb.Host;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.EventModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Pfb;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;
using Xunit;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Tests
{
    /// <summary>
    /// All tests of this collection share one TaxOfficeMask fixture. Its workplace, presentation,
    /// message list and viewer keep their state from test to test, so each test sets or clears what
    /// it relies on.
    /// </summary>
    [Collection("TaxOfficeMask")]
    public class TaxOfficeMaskActionTests
    {
        private readonly TaxOfficeMask mask;

        /// <summary>
        /// xUnit hands in the collection's single fixture. Tests must reach the mask only inside
        /// mask.Run, because the mask's controls live on the fixture's STA thread.
        /// </summary>
        public TaxOfficeMaskActionTests(TaxOfficeMask mask)
        {
            this.mask = mask;
        }

        /// <summary>Shows a new document with the fields filing needs filled.</summary>
        private ITrayDocument ShowFilledDocument(string topic)
        {
            var document = new TrayDocument(DocTray.NewFile("Steuerbescheid.pdf"));
            // ShowIndex comes first, so the values set below land in the presentation of the
            // document just shown.
            mask.Provider.ShowIndex(document);
            // Employee, area and state all take mask.Number, because the fixture inserted its
            // employee, area and state rows with that number as their IDs. The employee field is a
            // uint, so the string is parsed.
            mask.Presentation.SelectedEmployee = uint.Parse(mask.Number);
            mask.Presentation.SelectedBereich = mask.Number;
            mask.Presentation.SelectedDocumentStatus = mask.Number;
            mask.Presentation.Topic = topic;
            return document;
        }

        [Fact]
        public void MonthsOfAssessment_AreListedByMonthQuarterAndHalfYear_AndTheChosenOneIsFiledAsVM()
        {
            // Run queues the steps on the mask's thread and waits for them. It rethrows any failed
            // Assert wrapped in an AggregateException, so the test fails on the test runner's
            // thread.
            mask.Run(() =>
            {
                ITrayDocument document = ShowFilledDocument("Umsatzsteuer-Voranmeldung");
                var months = mask.Control<ComboBox>("SelectedMonthOfAssessment");

                // The combo box is expected to hold 18 entries, in this order: twelve months, four
                // quarters, two half-years.
                Assert.Equal(new[] { "Januar", "Februar", "März", "April", "Mai", "Juni", "Juli", "August", "September", "Oktober", "November", "Dezember",
                                     "1. Quartal", "2. Quartal", "3. Quartal", "4. Quartal", "1. Halbjahr", "2. Halbjahr" },
                             months.Items.Cast<IMonthOfAssessment>().Select(month => month.Description));
                // Indexes count from 0: the months take 0 to 11, so 12 is "1. Quartal" and 13 is
                // "2. Quartal". The presentation is expected to hold 42 for that entry.
                months.SelectedIndex = 13;
                Assert.Equal((short)42, mask.Presentation.SelectedMonthOfAssessment);

                // Archive returns the documents it filed. Single plus Same checks that exactly the
                // document handed in came back.
                Assert.Same(document, mask.Provider.Archive(new List<ITrayDocument> { document }).Single());
                // The filed row is found by its UNIQUE_DOK_ID, the tray document's Guid. First
                // returns false when no row matches.
                using (ICursor cursor = DmsServiceProvider.GetService<ISaperionApplication>().SelectQuery("I_ARCHIV", "UNIQUE_DOK_ID = '" + document.Guid + "'"))
                {
                    Assert.True(cursor.First());
                    using (IDocument filed = cursor.Document)
                        Assert.Equal("42", filed.GetProperty("VM"));
                }
            });
        }

        [Fact]
        public void Archive_WithTaskLinksChecked_HandsTheHostsTaskManagerATaskOnTheFiledDocument()
        {
            mask.Run(() =>
            {
                // Tasks needs the host's concrete TaskManager. Because the fixture is shared,
                // earlier tests may have added tasks, so the new one is read with Last after
                // archiving.
                var tasks = ((TaskManager)mask.Workplace.RootWorkItem.Services.Get<ITaskManager>(true)).Tasks;
                ITrayDocument document = ShowFilledDocument("Einspruch Steuerbescheid 2024");
                // Ticking the view's own check box, rather than setting the presentation,
                // exercises the path the user takes.
                mask.Control<CheckBox>("CreateTaskLinks").Checked = true;

                Assert.Same(document, mask.Provider.Archive(new List<ITrayDocument> { document }).Single());

                ITaskInformation task = tasks.Last();
                Assert.Equal(document.Guid.Value, task.DocumentUid);
                Assert.Equal("TAXCLIENT", task.DocumentContext);
                Assert.Equal("Einspruch Steuerbescheid 2024", task.DocumentTitle);
            });
        }

        [Fact]
        public void CheckingTheClientAtOnce_WhileTheMasterDataSystemIsNotStarted_ShowsDKO10026()
        {
            mask.Run(() =>
            {
                // The document is shown without filling any field before the immediate client
                // check is clicked.
                mask.Provider.ShowIndex(new TrayDocument(DocTray.NewFile("Vollmacht.pdf")));

                mask.Control<Button>("ChangeTaxClientImmediatelly").PerformClick();

                // The message is matched by its Identification alone, so other messages in the
                // shared list do not matter.
                Assert.Contains(mask.Messages.Messages, message => message.Identification == "DKO10026");
            });
        }

        [Fact]
        public void ClickingTheMessageOfAnEmptyTopic_PutsTheFocusIntoTheTopic()
        {
            mask.Run(() =>
            {
                // A topic of a single space is expected to block filing: Archive returns an empty
                // list, and the message list names the field.
                Assert.Empty(mask.Provider.Archive(new List<ITrayDocument> { ShowFilledDocument(" ") }));
                // DoEvents lets the message list and the focus settle on this thread before the
                // next step.
                Application.DoEvents();
                // Focus is moved to Note first, so focus on Topic afterwards can only come from
                // the click.
                mask.Control<TextBox>("Note").Focus();
                int index = mask.Messages.Messages.ToList().FindIndex(message => message.Text.EndsWith(": Topic"));
                // The click point lies 2 pixels inside the top-left corner of the message found
                // for Topic.
                System.Drawing.Rectangle item = mask.Messages.GetItemRectangle(index);

                // OnMouseClick is protected on Control, so reflection calls it directly. This
                // simulates a left click on the message list without real mouse input.
                typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                               .Invoke(mask.Messages, new object[] { new MouseEventArgs(MouseButtons.Left, 1, item.X + 2, item.Y + 2, 0) });
                Application.DoEvents();

                Assert.True(mask.Control<TextBox>("Topic").Focused);
            });
        }

        [Fact]
        public void ChoosingTheYearOfAssessment_HighlightsWhereTheAnalyserFoundIt_UnlessTheUserChangedIt()
        {
            mask.Run(() =>
            {
                // The analyser data offers one alternative, "2024", for the year field: page 1,
                // left 300, top 64, width 45, height 20.
                var document = new TrayDocument(DocTray.NewFile("Bescheid.pdf"))
                {
                    AnalyzerData = "<AnalyserData><Item key=\"IndexMask.YearOfAssessment\"><Alternative value=\"2024\">" +
                                   "<Geometry page=\"1\" left=\"300\" top=\"64\" width=\"45\" height=\"20\" /></Alternative></Item></AnalyserData>"
                };
                mask.Provider.ShowIndex(document);
                // ShowIndex and earlier tests may already have recorded highlights, so the list is
                // emptied before the two events are counted.
                mask.Viewer.Highlighted.Clear();

                // The first event comes while the year still holds the analyser's value. The
                // second comes after the year is set to 2023, as if the user had changed it.
                mask.Workplace.RootWorkItem.PublishEvent("topics://PeldeRel.Dokumentekorb.Workflow.HighlightingRelevantMemberSelected", this, new DataEventArgs<string>("IndexMask.YearOfAssessment"));
                mask.Presentation.SelectedYearOfAssessment = 2023;
                mask.Workplace.RootWorkItem.PublishEvent("topics://PeldeRel.Dokumentekorb.Workflow.HighlightingRelevantMemberSelected", this, new DataEventArgs<string>("IndexMask.YearOfAssessment"));

                // Single requires that only one of the two events highlighted anything. The
                // expected entry joins key, page, left, top, width, height and value from the
                // analyser data, then "High" and "0", with '|'.
                Assert.Equal(new[] { "IndexMask.YearOfAssessment|1|300|64|45|20|2024|High|0" }, mask.Viewer.Highlighted.Single());
            });
        }
    }
}
