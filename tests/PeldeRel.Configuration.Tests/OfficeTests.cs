/*
 * Tests of the Office integration's page for Word: the profiles of the office integration's file
 * are shown and saved back, and a profile without index mask keeps the page from saving and, on
 * "Speichern", the tool open, though a later Office page saves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PeldeRel.Configuration.Data.Services;
using PeldeRel.Configuration.Interface.Services;
using PeldeRel.Configuration.Workflow.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using Xunit;

namespace PeldeRel.Configuration.Tests
{
    /// <summary>
    /// These tests share one page instance and its state through the tool that is started once.
    /// Each test takes out any profile it adds, so a later test does not inherit it.
    /// </summary>
    public class OfficeTests
    {
        private static OfficeIntegrationStandardWorkItem WordPage()
        {
            // The profiles file is written only if it is missing: one Word profile named
            // Word-Ablage, mapping a constant to the mask field BETREFF. A file saved by an
            // earlier test is used as it is.
            if (!File.Exists(OfficeIntegrationService.ProfilesFile))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(OfficeIntegrationService.ProfilesFile));
                File.WriteAllText(OfficeIntegrationService.ProfilesFile,
                    "<OiProfiles><OiProfileArchive Application='Word' Name='Word-Ablage' Ddc='I_ARCHIV' Mask='Ablage'>" +
                    "<FieldMapping SourceType='Const' SourceField='Brief' MaskField='BETREFF' /></OiProfileArchive></OiProfiles>");
            }
            return (OfficeIntegrationStandardWorkItem)KonfigTool.Open("Word");
        }

        /// <summary>
        /// The page keeps its profile list in its state, and SaveSettings writes that list, so the
        /// tests edit the list directly instead of going through the view.
        /// </summary>
        private static List<OiProfileArchive> Profiles(OfficeIntegrationStandardWorkItem page) =>
            (List<OiProfileArchive>)page.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveList"];

        [Fact]
        public void ChangedProfileIsSavedForTheAddIn()
        {
            var page = WordPage();
            string comment = "Kommentar " + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Only DefaultComment changes, and its random value ensures the comparison below
            // cannot pass on a value left by an earlier run.
            Profiles(page).Single(profile => profile.Name == "Word-Ablage").DefaultComment = comment;

            Assert.True(page.SaveSettings());

            var saved = KonfigTool.Service<IOfficeIntegrationService>().GetOiProfilesArchive(OiApplication.Word).Single(profile => profile.Name == "Word-Ablage");
            Assert.Equal(comment, saved.DefaultComment);
            // Reading the profile back through the service shows the saved comment, and shows that
            // its single mapping survived the save.
            Assert.Equal("BETREFF", saved.Mappings.Single().MaskField);
        }

        [Fact]
        public void ProfileWithoutMaskKeepsThePageFromSaving()
        {
            var page = WordPage();
            string before = File.ReadAllText(OfficeIntegrationService.ProfilesFile);
            // The empty Mask is what makes this profile invalid. Name, Ddc and SectionKey are
            // filled, so nothing else about it is missing.
            var faulty = new OiProfileArchive(OiApplication.Word) { Name = "Ohne Maske", Ddc = "I_ARCHIV", Mask = string.Empty, SectionKey = "OiProfileArchive.Ohne Maske" };
            Profiles(page).Add(faulty);
            try
            {
                // The save fails. The profile becomes the only entry of the page's invalid-profile
                // list, is marked Invalid, and the file keeps its exact previous text.
                Assert.False(page.SaveSettings());

                Assert.Same(faulty, ((Dictionary<string, OiProfileBase>)page.State["PeldeRel.InvalidProfileList"]).Values.Single());
                Assert.Equal(OiProfileUseageState.Invalid, faulty.Status.UsageState);
                Assert.Equal(before, File.ReadAllText(OfficeIntegrationService.ProfilesFile));
            }
            finally
            {
                Profiles(page).Remove(faulty);
            }
        }

        [Fact]
        public void PageThatFailsKeepsTheToolOpenThoughALaterOfficePageSaves()
        {
            var page = WordPage();
            var faulty = new OiProfileArchive(OiApplication.Word) { Name = "Ohne Maske", Ddc = "I_ARCHIV", Mask = string.Empty, SectionKey = "OiProfileArchive.Ohne Maske" };
            Profiles(page).Add(faulty);
            // The Excel page is opened after the Word page holds the invalid profile, so the Word
            // page is no longer the current one when saving.
            KonfigTool.Open("Excel");
            // Back in the navigation tree, whose context holds "Speichern".
            KonfigTool.Content.Deactivate();
            KonfigTool.Content.Activate();
            KonfigTool.Messages.Shown.Clear();
            try
            {
                // The save runs inside Rows, so database changes from the other pages are rolled
                // back. The action reports that it ran, and then the test checks for message key
                // DMS90055 and that the shell window was not disposed.
                using (KonfigTool.Rows())
                    Assert.True(KonfigTool.Execute("PeldeRel.Configuration.SaveSettings"));

                Assert.Contains(KonfigTool.Messages.Shown, message => message.Key == "DMS90055");
                Assert.False(KonfigTool.Shell.IsDisposed);
            }
            finally
            {
                Profiles(page).Remove(faulty);
            }
        }
    }
}
