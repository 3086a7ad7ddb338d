/*
 * The diagnostics of the office integration: with ShowDocumentMetadata switched on in
 * OiSettings.xml, archiving shows the document's metadata in a window, the application and document
 * the field mappings run for and the custom properties that the document adapter delivers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Core;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.AddIn.OfficeApp;
using Torderel.PeldeRel.Shared.Interfaces;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Torderel.PeldeRel.OI.AddIn.Tests
{
    public sealed class DocumentMetadataTests
    {
        [Fact]
        public void ArchivingWithShowDocumentMetadataShowsTheDocumentsMetadata()
        {
            // guid receives the value written to the workbook's custom property KAW010995, which
            // the window is expected to list.
            var workbook = ArchiveWorkbook(true, out var guid);

            // The window belongs to this process, because the add-in runs in-process here. Single
            // fails on none, or on more than one visible window with this title.
            var window = Application.OpenForms.Cast<Form>().Single(form => form.Visible && form.Text == "Dokument-Metadaten");
            // Texts is lazy, so ToList reads every text while the window still exists, before
            // Close.
            var shown = Texts(window).ToList();
            window.Close();
            // The window is expected to show the application, the workbook's original path, the
            // custom property's name and its value.
            Assert.Contains("Microsoft Excel", shown);
            Assert.Contains(workbook, shown);
            Assert.Contains("KAW010995", shown);
            Assert.Contains(guid, shown);
        }

        [Fact]
        public void ArchivingWithTheSwitchOffShowsNoMetadata()
        {
            // Only the switch differs from the test above; the property value is not needed.
            ArchiveWorkbook(false, out _);

            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form.Visible && form.Text == "Dokument-Metadaten");
        }

        /// <summary>
        /// Archives a new workbook whose profile maps its custom property KAW010995, with
        /// ShowDocumentMetadata as given; returns the workbook's file and the property's value.
        /// </summary>
        private static string ArchiveWorkbook(bool showDocumentMetadata, out string guid)
        {
            // Reading OfficeHost.Archive runs OfficeHost's static constructor before the add-in
            // connects. That prepares the archive settings, logs in and copies the profiles.
            Assert.NotNull(OfficeHost.Archive);
            var settings = Path.Combine(DmsConfigDb.GetComponentConfigPath(DmsComponentId.Oi3.ToString()), OiSettingsService.SettingsFileName);
            // The settings file holds nothing but the switch. finally deletes it again, so other
            // tests run without a settings file.
            File.WriteAllText(settings, "<OiSettings><DiagnosticsSettings><ShowDocumentMetadata>" + (showDocumentMetadata ? "true" : "false") +
                                        "</ShowDocumentMetadata></DiagnosticsSettings></OiSettings>");
            var excel = new Excel.ApplicationClass();
            var addIn = new Connect();
            Array custom = null;
            // The add-in connects to this Excel as at startup, with an empty custom array.
            addIn.OnConnection(excel, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            try
            {
                // UseProfiles swaps in one Excel profile that maps Title to BETREFF and KAW010995
                // to UNIQUE_DOK_ID. Leaving the using restores the example profiles, before
                // finally runs.
                using (OfficeHost.UseProfiles(
                    "<OiProfileArchive Name=\"Excel-Ablage\" Application=\"Excel\" Ddc=\"I_ARCHIV\" Mask=\"Archiv\" HideRevisionComment=\"true\">" +
                    "<FieldMapping SourceType=\"OfficeDocument\" SourceField=\"Title\" MaskField=\"BETREFF\" />" +
                    "<FieldMapping SourceType=\"OfficeDocument\" SourceField=\"KAW010995\" MaskField=\"UNIQUE_DOK_ID\" /></OiProfileArchive>"))
                {
                    // Each call writes into a new temporary folder, so repeated runs do not share
                    // files.
                    var folder = Path.Combine(Path.GetTempPath(), "office-" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(folder);
                    File.WriteAllBytes(Path.Combine(folder, "Preise.xlsx"), Encoding.UTF8.GetBytes("Preise " + Guid.NewGuid()));
                    var workbook = excel.Workbooks.Open(Path.Combine(folder, "Preise.xlsx"));
                    workbook.BuiltinDocumentProperties["Title"].Value = "Preisliste";
                    guid = Guid.NewGuid().ToString();
                    workbook.CustomDocumentProperties.Add("KAW010995", false, MsoDocProperties.msoPropertyTypeString, guid);

                    // Archiving goes through the ribbon callback with the button id cmdArchive.
                    addIn.Archive(new RibbonControl("cmdArchive"));

                    // After archiving, the workbook lies in a checkout folder, and the archive
                    // document is loaded by that folder's name.
                    var archived = OfficeHost.Archive.CreateDoc();
                    archived.Load(Path.GetFileName(Path.GetDirectoryName(workbook.FullName)));
                    Assert.Equal(guid, archived.GetProperty("UNIQUE_DOK_ID"));
                    // The original path is returned, because workbook.FullName now points into the
                    // checkout folder and the window is expected to show the original path.
                    return Path.Combine(folder, "Preise.xlsx");
                }
            }
            finally
            {
                // Cleanup runs even when an Assert above fails: the settings file is deleted,
                // Excel quits and the add-in disconnects.
                File.Delete(settings);
                excel.Quit();
                addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            }
        }

        /// <summary>
        /// Texts walks depth-first. It yields a control's Text, then the text of every ListView
        /// subitem, then the texts of each child.
        /// </summary>
        private static IEnumerable<string> Texts(Control control)
        {
            yield return control.Text;
            if (control is ListView list)
                foreach (ListViewItem item in list.Items)
                    foreach (ListViewItem.ListViewSubItem part in item.SubItems)
                        yield return part.Text;
            foreach (Control child in control.Controls)
                foreach (var text in Texts(child))
                    yield return text;
        }
    }
}
