/*
 * Tests of simple settings pages: a changed setting is written to the archive client's settings
 * of the machine when the page saves, and the two status boxes of the copy page are chosen apart.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using PeldeRel.Configuration.Presentation;
using PeldeRel.Configuration.Presentation.Allgemein;
using PeldeRel.Configuration.Workflow;
using Xunit;

namespace PeldeRel.Configuration.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ChangedSettingIsWrittenToTheArchiveSettings()
        {
            var page = (SettingsWorkItem)KonfigTool.Open("Schnittstelle Post, Fristen und Bescheide");
            var settings = (Dictionary<string, IDmsSetting>)page.State["PeldeRel.Configuration.SettingsCollection"];
            var setting = settings["TORDEREL FuB.PE-NoDialog"];
            string value = setting.Value == "1" ? "0" : "1";
            setting.Value = value;

            page.SaveSettings();

            Assert.Equal(value, KonfigTool.Service<ISaperionAccessController>().ReadString("TORDEREL FuB", "PE-NoDialog", "leer"));
        }

        [Fact]
        public void StatusOfCopiesAndStatusOfLinksAreChosenApart()
        {
            using (KonfigTool.Rows())
            {
                foreach (string name in new[] { "kopiert", "verknüpft" })
                    KonfigTool.Service<IDmsDataManger>().AddNewDokumentstatus(new Data.Business.Status { StatusBez = name });
                foreach (string section in new[] { "TORDEREL A_Kopieren", "TORDEREL A_KopierenLink" })
                    foreach (string key in new[] { "PE_RESET", "PA_RESET", "FRIST_RESET", "WV_RESET", "ERSTELLER_BEZ_RESET" })
                        KonfigTool.Service<ISaperionAccessController>().WriteString(section, key, "False");
                var page = (SettingsWorkItem)KonfigTool.Open("Dokumente kopieren");
                var settings = (Dictionary<string, IDmsSetting>)page.State["PeldeRel.Configuration.SettingsCollection"];
                var view = KonfigTool.Shell.Controls.OfType<MainView>().Single().Controls.Find("deckWorkspaceConfiguration", true)[0].Controls.OfType<DokumenteKopierenView>().Single();
                var copy = (ComboBox)view.Controls.Find("cmbDocState", true).Single();
                var link = (ComboBox)view.Controls.Find("cmbDocStateLink", true).Single();

                copy.SelectedValue = "kopiert";
                link.SelectedValue = "verknüpft";

                Assert.Equal("kopiert", copy.SelectedValue);
                Assert.Equal("kopiert", settings["TORDEREL A_Kopieren.DOKU_STATUS"].Value);
                Assert.Equal("verknüpft", settings["TORDEREL A_KopierenLink.DOKU_STATUS"].Value);
            }
        }
    }
}
