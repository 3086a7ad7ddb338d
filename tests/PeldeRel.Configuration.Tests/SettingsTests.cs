/*
 * Tests of simple settings pages: a changed setting is written to the archive client's settings
 * of the machine when the page saves, the two status boxes of the copy page are chosen apart, and
 * the stamp page's import of the stamps of the archive client's settings runs again after it
 * failed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using PeldeRel.Configuration.Presentation;
using PeldeRel.Configuration.Presentation.Allgemein;
using PeldeRel.Configuration.Workflow;
using Xunit;

namespace PeldeRel.Configuration.Tests
{
    /// <summary>
    /// Each test opens a page through KonfigTool and reaches its settings through the work item's
    /// State dictionary, keyed by section and key joined with a dot, so the assertions read the
    /// same setting objects the page edits.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void ChangedSettingIsWrittenToTheArchiveSettings()
        {
            var page = (SettingsWorkItem)KonfigTool.Open("Schnittstelle Post, Fristen und Bescheide");
            var settings = (Dictionary<string, IDmsSetting>)page.State["PeldeRel.Configuration.SettingsCollection"];
            var setting = settings["TORDEREL FuB.PE-NoDialog"];
            // Flips the current value so the save must write something the archive settings do not
            // already hold: "1" becomes "0", and any other value, an unset one included, becomes
            // "1".
            string value = setting.Value == "1" ? "0" : "1";
            setting.Value = value;

            page.SaveSettings();

            // The section and key read here are the two halves of the dictionary key used above,
            // split at the dot.
            Assert.Equal(value, KonfigTool.Service<ISaperionAccessController>().ReadString("TORDEREL FuB", "PE-NoDialog", "leer"));
        }

        [Fact]
        public void StatusOfCopiesAndStatusOfLinksAreChosenApart()
        {
            using (KonfigTool.Rows())
            {
                // The two names are added before the page opens so that both combo boxes can offer
                // them as values to select.
                foreach (string name in new[] { "kopiert", "verknüpft" })
                    KonfigTool.Service<IDmsDataManger>().AddNewDokumentstatus(new Data.Business.Status { StatusBez = name });
                // Every reset flag of both copy sections is set to False first, so the page starts
                // from the same settings whatever an earlier run left in them.
                foreach (string section in new[] { "TORDEREL A_Kopieren", "TORDEREL A_KopierenLink" })
                    foreach (string key in new[] { "PE_RESET", "PA_RESET", "FRIST_RESET", "WV_RESET", "ERSTELLER_BEZ_RESET" })
                        KonfigTool.Service<ISaperionAccessController>().WriteString(section, key, "False");
                var page = (SettingsWorkItem)KonfigTool.Open("Dokumente kopieren");
                var settings = (Dictionary<string, IDmsSetting>)page.State["PeldeRel.Configuration.SettingsCollection"];
                // The view is searched through all descendants of the shell's configuration deck;
                // Single fails the test unless exactly one copy view is shown there.
                var view = KonfigTool.Shell.Controls.OfType<MainView>().Single().Controls.Find("deckWorkspaceConfiguration", true)[0].Controls.OfType<DokumenteKopierenView>().Single();
                var copy = (ComboBox)view.Controls.Find("cmbDocState", true).Single();
                var link = (ComboBox)view.Controls.Find("cmbDocStateLink", true).Single();

                // The boxes are set one after the other: if both were bound to one setting, the
                // second assignment would overwrite the first and the assertions below would see
                // "verknüpft" twice.
                copy.SelectedValue = "kopiert";
                link.SelectedValue = "verknüpft";

                Assert.Equal("kopiert", copy.SelectedValue);
                // DOKU_STATUS holds the status name itself, and each section keeps its own.
                Assert.Equal("kopiert", settings["TORDEREL A_Kopieren.DOKU_STATUS"].Value);
                Assert.Equal("verknüpft", settings["TORDEREL A_KopierenLink.DOKU_STATUS"].Value);
            }
        }

        [Fact]
        public void AFailedStampImportIsRunAgainAtTheNextStart()
        {
            using (KonfigTool.Rows())
            {
                var data = KonfigTool.Service<IDmsDataManger>();
                var archive = KonfigTool.Service<ISaperionAccessController>();
                // The flag "0" marks the stamp import as not done, so the page's start runs it.
                data.SetEigenschaftenValue("TrafoStempelPassed", "0");
                // Two stamps are declared; the second has "oben" where the first has a number,
                // which the test expects to make the first import fail.
                archive.WriteString("Stamps", "Count", "2", 1);
                archive.WriteString("Stamps", "Stamp1", "eins.bmp,1,2,0,Eins~°°Arial°10°1°0", 1);
                archive.WriteString("Stamps", "Stamp2", "zwei.bmp,1,oben,0,Zwei~°°Arial°10°1°0", 1);
                try
                {
                    StartStampPage();
                    // Read after the first start, when the import has already failed, and asserted
                    // only after the second start, so both results are checked together.
                    string failed = data.GetEigenschaftenValue("TrafoStempelPassed");
                    // With the text replaced by a number, the second start can import both stamps.
                    archive.WriteString("Stamps", "Stamp2", "zwei.bmp,1,2,0,Zwei~°°Arial°10°1°0", 1);
                    StartStampPage();

                    Assert.Equal("0", failed);
                    Assert.Equal("1", data.GetEigenschaftenValue("TrafoStempelPassed"));
                    // Only stamps whose Gueltigkeit is 0 are compared, and the sequence must match
                    // exactly, so a first stamp left twice by the failed run or missing from it
                    // fails the test.
                    Assert.Equal(new[] { "eins", "zwei" }, data.GetStempel(-2).Where(stamp => stamp.Gueltigkeit == 0).Select(stamp => stamp.Name));
                }
                finally
                {
                    // Count is put back to 0 even when an assertion fails, so later starts of the
                    // stamp page find no stamps to import.
                    archive.WriteString("Stamps", "Count", "0", 1);
                }
            }
        }

        /// <summary>Opens the stamp page, waits for the import that its start runs and ends the page, as closing the tool does.</summary>
        private static void StartStampPage()
        {
            var page = KonfigTool.Open("Stempelverwaltung");
            // The worker field is private and read by reflection; if the page's type has no
            // non-public instance field named worker, GetField returns null and this line throws.
            var worker = (BackgroundWorker)page.GetType().GetField("worker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
            // IsBusy turns false only when the completion posted to this thread's message queue
            // runs, so the loop must pump messages itself.
            while (worker.IsBusy)
                Application.DoEvents();
            // A few more rounds let any messages queued while the worker completed run before the
            // page is ended.
            for (int round = 0; round < 5; round++)
                Application.DoEvents();
            page.Terminate();
        }
    }
}
