/*
 * The add-in's jobs in Word through its ribbon callbacks, as Word calls them: archiving a
 * document into the DMS (index values from the profile's field mappings, the document then the
 * checked-out DMS document with the index values in its properties), archiving it again as a new
 * revision, opening the DMS document the archive's query mask selects (the first of the archive),
 * inserting a link to it,
 * and closing a DMS document, which gives up its lock; the ribbon and its tooltips.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Xunit;

namespace Torderel.PeldeRel.OI.AddIn.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test and disposes it afterwards, so each test gets its
    /// own OfficeHost and nothing opened in Word carries over.
    /// </summary>
    public sealed class WordAddInTests : IDisposable
    {
        private readonly OfficeHost host = new OfficeHost();

        public void Dispose()
        {
            host.Dispose();
        }

        [Fact]
        public void ArchivingADocumentFilesItWithTheMappedIndexValues()
        {
            var content = Encoding.UTF8.GetBytes("Angebot " + Guid.NewGuid());
            var document = host.Open("Angebot Nordhandel", content);
            // The value already in this custom property of the opened document is the one the
            // archive must take over as UNIQUE_DOK_ID, so it is read before archiving.
            var guid = (string)document.CustomDocumentProperties["KAW010995"].Value;

            // The ribbon callback is called directly, as Word would call it on a click; it takes
            // no document, so it has to act on the one opened just before.
            host.AddIn.Archive(new RibbonControl("cmdArchive"));

            var archived = OfficeHost.Archived(document);
            Assert.Equal("Angebot Nordhandel", archived.GetProperty("BETREFF"));
            // BETREFF comes from the name given to Open, while "Office-Integration" appears
            // nowhere in the test's input, so the profile's field mappings must supply it.
            Assert.Equal("Office-Integration", archived.GetProperty("WI_BEZ"));
            Assert.Equal(guid, archived.GetProperty("UNIQUE_DOK_ID"));
            Assert.Equal(content, File.ReadAllBytes(archived.FileFullName));
            // Archiving leaves the DMS document checked out by "OCR"; the close test depends on
            // this lock to see it released.
            Assert.Equal("OCR", archived.CheckedBy());
            // The index value also goes back into the Word document as a custom property with the
            // PELDEREL_ prefix.
            Assert.Equal("Angebot Nordhandel", (string)document.CustomDocumentProperties["PELDEREL_BETREFF"].Value);
        }

        [Fact]
        public void ArchivingADmsDocumentAgainChecksInTheNextRevisionWithTheProfilesComment()
        {
            var document = host.Open("Protokoll", Encoding.UTF8.GetBytes("Protokoll"));
            host.AddIn.Archive(new RibbonControl("cmdArchive"));
            var revision = OfficeHost.Archived(document).RevisionUid;
            // The edit leaves the document changed, so the second Archive has new content to check
            // in.
            host.Word.Selection.InsertAfter("Nachtrag");

            host.AddIn.Archive(new RibbonControl("cmdArchive"));

            var archived = OfficeHost.Archived(document);
            Assert.NotEqual(revision, archived.RevisionUid);
            // Archiving again must make revision "1" of the same DMS document, not a second DMS
            // document, and keep its single element.
            Assert.Equal("1", archived.GetProperty("SvRevVersion"));
            Assert.Equal("Office Revision", archived.GetProperty("SvRevComment"));
            Assert.Equal(1, archived.NumElems);
            // The add-in saves the Word document while checking in, so Word sees no pending
            // change.
            Assert.True(document.Saved);
        }

        [Fact]
        public void ClosingADmsDocumentGivesUpItsLock()
        {
            var document = host.Open("Rechnung", Encoding.UTF8.GetBytes("Rechnung"));
            host.AddIn.Archive(new RibbonControl("cmdArchive"));
            var archived = OfficeHost.Archived(document);

            // Closed without saving, so the only effect under test is the add-in's reaction to the
            // close.
            document.Close(WdSaveOptions.wdDoNotSaveChanges);

            // The object from the archive step still holds that moment's state; Load reads the
            // lock as it is now.
            archived.Load();
            Assert.Equal(string.Empty, archived.CheckedBy());
            Assert.Equal(0, host.Word.Documents.Count);
        }

        [Fact]
        public void QueryOpensTheSelectedDmsDocumentCheckedOut()
        {
            host.Open("Lieferschein", Encoding.UTF8.GetBytes("Lieferschein"));
            host.AddIn.Archive(new RibbonControl("cmdArchive"));
            // The first hit of the I_ARCHIV query is the document the Query callback must open.
            var first = OfficeHost.Archive.SelectQuery("I_ARCHIV");
            first.First();
            var expected = first.Document;

            host.AddIn.Query(new RibbonControl("cmdQuery"));

            var opened = host.Word.ActiveDocument;
            // The opened file lies in a folder named after the document's hex uid, which ties it
            // to the expected DMS document.
            Assert.Equal(expected.HexUid, Path.GetFileName(Path.GetDirectoryName(opened.FullName)));
            Assert.Equal(File.ReadAllBytes(expected.FileFullName), File.ReadAllBytes(opened.FullName));
            Assert.Equal(expected.GetProperty("BETREFF"), (string)opened.CustomDocumentProperties["PELDEREL_BETREFF"].Value);
            Assert.Equal("OCR", OfficeHost.Archived(opened).CheckedBy());
        }

        [Fact]
        public void InsertLinkPutsAHyperlinkToTheSelectedDmsDocument()
        {
            host.Open("Vertrag", Encoding.UTF8.GetBytes("Vertrag"));
            host.AddIn.Archive(new RibbonControl("cmdArchive"));
            var first = OfficeHost.Archive.SelectQuery("I_ARCHIV");
            first.First();
            var uniqueDocId = first.Document.GetProperty("UNIQUE_DOK_ID");
            // Without this check an empty id would let the bare address "DMS:" pass.
            Assert.False(string.IsNullOrEmpty(uniqueDocId));
            // The letter is opened last, so the link goes into it and not into the archived
            // document.
            var letter = host.Open("Anschreiben", Encoding.UTF8.GetBytes("Anschreiben"));

            host.AddIn.InsertLink(new RibbonControl("cmdInsertLink"));

            Assert.Equal(1, letter.Hyperlinks.Count);
            foreach (Hyperlink hyperlink in letter.Hyperlinks)
            {
                Assert.Equal("DMS:" + uniqueDocId, hyperlink.Address);
                // Only the end of the display text is fixed, "_" plus the subject; what comes
                // before it is not checked.
                Assert.EndsWith("_" + first.Document.GetProperty("BETREFF"), hyperlink.TextToDisplay);
            }
            Assert.False(letter.Saved);
        }

        [Fact]
        public void AddingADocumentPutsItsFileIntoTheSelectedDmsDocument()
        {
            var first = OfficeHost.Archive.SelectQuery("I_ARCHIV");
            first.First();
            // The count before adding gives the new file's index: with 2 elements the added file
            // is SubDocument(2) and NumElems becomes 3.
            var files = first.Document.NumElems;
            var content = Encoding.UTF8.GetBytes("Anlage " + Guid.NewGuid());
            host.Open("Anlage", content);

            host.AddIn.AddToDoc(new RibbonControl("cmdArchiveAdd"));

            var target = first.Document;
            target.Load();
            Assert.Equal(files + 1, target.NumElems);
            Assert.Equal(content, File.ReadAllBytes(target.SubDocument(files).FileFullName));
            // Unlike Archive, adding leaves the target without a lock.
            Assert.Equal(string.Empty, target.CheckedBy());
        }

        [Fact]
        public void FieldMappingsComposePropertiesAndConvertTheMonthAndYearCodes()
        {
            // The profile holds only inside the using block; its first mapping joins two document
            // properties with " - ", the others are constants.
            using (OfficeHost.UseProfiles(
                "<OiProfileArchive Name=\"Zusammengesetzt\" Application=\"MicrosoftWinWord\" Ddc=\"I_ARCHIV\" Mask=\"Archiv\">" +
                "<FieldMapping SourceType=\"OfficeDocument\" SourceField=\"Title + &quot; - &quot; + Subject\" MaskField=\"BETREFF\" />" +
                "<FieldMapping SourceType=\"Const\" SourceField=\"50\" MaskField=\"VM\" />" +
                "<FieldMapping SourceType=\"Const\" SourceField=\"-1\" MaskField=\"VJ\" />" +
                "<FieldMapping SourceType=\"Const\" SourceField=\"0\" MaskField=\"DOKU_NR\" /></OiProfileArchive>"))
            {
                var document = host.Open("Angebot", Encoding.UTF8.GetBytes("Angebot"));
                // Set after Open and before Archive, so the mapping must read the properties at
                // archiving time.
                document.BuiltInDocumentProperties["Subject"].Value = "Regale";

                host.AddIn.Archive(new RibbonControl("cmdArchive"));

                var archived = OfficeHost.Archived(document);
                Assert.Equal("Angebot - Regale", archived.GetProperty("BETREFF"));
                // Constants 50 and -1 are expected to become the current month and the previous
                // year, 0 an empty value; in month 3 of year Y, VM is "3" and VJ is Y-1.
                Assert.Equal(DateTime.Now.Month.ToString(), archived.GetProperty("VM"));
                Assert.Equal((DateTime.Now.Year - 1).ToString(), archived.GetProperty("VJ"));
                Assert.Equal(string.Empty, archived.GetProperty("DOKU_NR"));
            }
        }

        [Fact]
        public void TheRibbonAndItsTooltipsFollowTheStartupLanguage()
        {
            var settings = Path.Combine(Path.GetTempPath(), "dms-" + Guid.NewGuid().ToString("N") + ".ini");
            File.WriteAllText(settings, "[PELDEREL-OfficeIntegration]\nLanguage=English\n");
            // Environment variables are process-wide, so the old value is kept and put back in
            // finally to keep English out of later tests.
            var previous = Environment.GetEnvironmentVariable(DmsConfigurationHandler.SettingsFileVariable);
            Environment.SetEnvironmentVariable(DmsConfigurationHandler.SettingsFileVariable, settings);
            try
            {
                // Word's ribbon id yields the ribbon XML, whose onAction attributes name the
                // add-in's callbacks, here Archive.
                Assert.Contains("onAction=\"Archive\"", host.AddIn.GetCustomUI("Microsoft.Word.Document"));
                Assert.Equal("Archive active document to PELDEREL", host.AddIn.GetSuperTip(new RibbonControl("cmdArchive")));
            }
            finally
            {
                Environment.SetEnvironmentVariable(DmsConfigurationHandler.SettingsFileVariable, previous);
            }
            // With the variable no longer pointing at the English file the tooltip is German
            // again, so the language is not fixed by an earlier lookup.
            Assert.Equal("Aktives Dokument in PELDEREL archivieren", host.AddIn.GetSuperTip(new RibbonControl("cmdArchive")));
        }
    }
}
