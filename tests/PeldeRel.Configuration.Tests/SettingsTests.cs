/*
 * Test of a simple settings page: a changed setting is written to the archive client's settings
 * of the machine when the page saves.
 */
using System.Collections.Generic;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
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
    }
}
