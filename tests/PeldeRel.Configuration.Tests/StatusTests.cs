/*
 * Tests of the page of the document and voucher statuses: adding a status through its dialog,
 * the refusal of a name that is there, a reserved name becoming a standard status, and Return in
 * an empty name saving nothing.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Xunit;

namespace PeldeRel.Configuration.Tests
{
    /// <summary>
    /// Every test runs inside KonfigTool.Rows() and adds statuses through the page's new-entry
    /// dialog, then checks the data manager's rows and the messages shown.
    /// </summary>
    public class StatusTests
    {
        /// <summary>
        /// kind is the prefix shared by the dialog's action, data and save keys, Dokumentstatus or
        /// Belegstatus; the messages are cleared after the page opens, so assertions see only what
        /// the dialog shows.
        /// </summary>
        private static void NewEntry(string kind, string name)
        {
            KonfigTool.Open("Dokument-/Belegstatus");
            KonfigTool.Messages.Shown.Clear();
            KonfigTool.InDialog("PeldeRel.Configuration.Presentation." + kind + "NewEntryAction", dialog =>
            {
                ((IStatus)dialog.State["PeldeRel.Configuration." + kind + "NewEntryData"]).StatusBez = name;
                KonfigTool.Execute("PeldeRel.Configuration.Presentation." + kind + "NewEntrySaveAction");
            });
        }

        [Fact]
        public void NewDocumentStatusIsStoredAfterTheOthers()
        {
            using (KonfigTool.Rows())
            {
                NewEntry("Dokumentstatus", "in Prüfung");

                var stored = KonfigTool.Service<IDmsDataManger>().GetDokumentstatusData();
                // The new status must be the last stored and not a standard one ("0"), and no
                // message may be shown.
                Assert.Equal("in Prüfung", stored.Last().StatusBez);
                Assert.Equal("0", stored.Last().StatusStandard);
                Assert.Empty(KonfigTool.Messages.Shown);
            }
        }

        [Fact]
        public void NameOfAStatusThatIsThereIsRefused()
        {
            using (KonfigTool.Rows())
            {
                // Takes the first stored voucher status name, or "gebucht" when there is none, and
                // adds it in that case, so there is always a name to collide with.
                string name = KonfigTool.Service<IDmsDataManger>().GetBelegstatusData().Select(status => status.StatusBez).DefaultIfEmpty("gebucht").First();
                if (!KonfigTool.Service<IDmsDataManger>().GetBelegstatusData().Any())
                    KonfigTool.Service<IDmsDataManger>().AddNewBelegstatus(new Data.Business.Status { StatusBez = name });
                int before = KonfigTool.Service<IDmsDataManger>().GetBelegstatusData().Count;

                // The name is passed upper-cased, so the refusal must come from a comparison that
                // ignores case.
                NewEntry("Belegstatus", name.ToUpperInvariant());

                Assert.Equal("DMS90036", KonfigTool.Messages.Shown.Single().Key);
                // The refused name must leave the number of voucher statuses unchanged.
                Assert.Equal(before, KonfigTool.Service<IDmsDataManger>().GetBelegstatusData().Count);
            }
        }

        [Fact]
        public void ReservedNameBecomesAStandardStatus()
        {
            using (KonfigTool.Rows())
            {
                // Existing statuses with the reserved name are deleted first, so the save creates
                // it anew instead of running into the duplicate check.
                foreach (var status in KonfigTool.Service<IDmsDataManger>().GetDokumentstatusData(true).Where(status => status.StatusBez == "zur Unterschrift"))
                    KonfigTool.Service<IDmsDataManger>().DeleteDokumentstatus(status);

                NewEntry("Dokumentstatus", "zur Unterschrift");

                // A reserved name is stored with StatusStandard "1", and DMS90040 must be shown
                // with the name as its only argument.
                Assert.Equal("1", KonfigTool.Service<IDmsDataManger>().GetDokumentstatusData().Single(status => status.StatusBez == "zur Unterschrift").StatusStandard);
                Assert.Equal(new object[] { "zur Unterschrift" }, KonfigTool.Messages.Shown.Single(message => message.Key == "DMS90040").Value);
            }
        }

        [Fact]
        public void ReturnInAnEmptyNameSavesNothing()
        {
            using (KonfigTool.Rows())
            {
                int before = KonfigTool.Service<IDmsDataManger>().GetDokumentstatusData().Count;
                KonfigTool.Open("Dokument-/Belegstatus");
                KonfigTool.InDialog("PeldeRel.Configuration.Presentation.DokumentstatusNewEntryAction", dialog =>
                {
                    // The dialog is a form of its own, so the name box is searched across all open
                    // forms; Single fails unless exactly one form holds a box of that name.
                    var name = Application.OpenForms.Cast<Form>().Select(form => form.Controls.Find("txtDokumentstatus", true).SingleOrDefault()).Single(box => box != null);
                    // OnKeyDown is protected, so Return is raised through reflection as if typed,
                    // with the box still empty.
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(name, new object[] { new KeyEventArgs(Keys.Return) });
                });

                Assert.Equal(before, KonfigTool.Service<IDmsDataManger>().GetDokumentstatusData().Count);
            }
        }
    }
}
