/*
 * Tests of ExportClient's jobs: the export of a GUID list without a window, the export of all or
 * the selected documents of the window's list, the GoBD export, the archive's custom fields of a
 * SAPERION system, and the rules they rest on (command-line checks, the active document system,
 * GUID lists, unknown documents, cancelling, compression).
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using ExportClient;
using Microsoft.Win32;
using PeldeRel.MobileClient.Data;
using Xunit;

namespace ExportClient.Tests
{
    /// <summary>
    /// Each test builds its own Program in a using block and checks the outcome only through what
    /// the runs leave on disk and in the registry: archive folders or zip files, their index data,
    /// key=value files and the GoBD flag.
    /// </summary>
    public class ExportClientTests
    {
        /// <summary>
        /// This is the registry path below HKEY_CURRENT_USER that GoBdFlag reads. Its component id
        /// K0000018 and version 3.0 match the ConfigDb.xml that the GoBD test writes.
        /// </summary>
        private const string GoBdKey = @"SOFTWARE\CynoTro\Components\K0000018\Versions\3.0\Settings\Local";

        [Fact]
        public void GuidListIsExportedIntoANamedArchiveTheViewerReads()
        {
            using (var program = new Program())
            {
                // The list holds Guids[2] in lower case and Guids[0] in braces, so the run has to
                // accept both spellings of a GUID. "-clientNumber" is given "x1", which is not a
                // number.
                Program.Run("-guidlist", program.GuidList(Program.Guids[2].ToLower(), "{" + Program.Guids[0] + "}"), "-path", program.Target,
                            "-archiveName", "Pruefung", "-description", "Prüfung 2024", "-clientName", "Musterbau GmbH",
                            "-consultantNumber", "4711", "-clientNumber", "x1");

                // The archive is a folder named by -archiveName directly inside -path, and it must
                // be the only archive there.
                string archive = Path.Combine(program.Target, "Pruefung");
                Assert.Equal(new[] { archive }, program.Archives());
                var index = new DataAccess().ReadIndexData(archive);
                // Sorting by DOCUMENTPATH in descending order fixes the row order, which the index
                // itself does not promise. MANDANT_BEZ and BETREFF are joined with "|", so client
                // and subject are compared together in one string per row.
                Assert.Equal(new[] { "Nordhandel KG|Schreiben Lagerumzug", "Musterbau GmbH|Rechnung Dachdeckerarbeiten" },
                             index.Rows.Cast<System.Data.DataRow>().OrderByDescending(row => (string)row["DOCUMENTPATH"])
                                  .Select(row => row["MANDANT_BEZ"] + "|" + row["BETREFF"]));
                // The check column has to come first in the index, before any document field.
                Assert.Equal("ALTDOKUMENT_CHECK", index.Columns[0].ColumnName);
                // The unsorted first row must hold DOKU_DATUM as a DateTime, so the index reader
                // types that column rather than leaving it as text.
                Assert.Equal(new DateTime(2024, 3, 15), index.Rows[0]["DOKU_DATUM"]);
                // A document's files lie in its client's folder, then in a five-digit
                // running-number folder, then under their own file name.
                Assert.True(File.Exists(Path.Combine(archive, "Nordhandel KG", "00001", "01_Schreiben.txt")));
                var data = Program.Fields(Path.Combine(archive, "archive.txt"));
                Assert.Equal("Prüfung 2024", data["Description"]);
                Assert.Equal("4711", data["ConsultantNumber"]);
                // The non-numeric client number "x1" is recorded as "0".
                Assert.Equal("0", data["ClientNumber"]);
                // Both GUIDs of the list count as documents.
                Assert.Equal("2", data["Documents"]);
                // The DMS gets the export date written back to each exported document.
                Assert.Contains("EXPORT_DATUM", Program.Fields(Path.Combine(program.Store, Program.Guids[0], "index.txt")).Keys);
                // Guids[1] was not in the list, so its index gets no EXPORT_DATUM. The write-back
                // touches only the documents that were exported.
                Assert.DoesNotContain("EXPORT_DATUM", Program.Fields(Path.Combine(program.Store, Program.Guids[1], "index.txt")).Keys);
            }
        }

        [Fact]
        public void AllDocumentsOfTheListAreExportedAndTheSettingsSaved()
        {
            using (var program = new Program())
            using (var ui = new Ui())
            {
                string settings = Path.Combine(program.Folder, "ExportSettings.dat");
                ui.Do(Ui.Click("_buttonExportAll"), ui.Answer("TargetPath", program.Target, "Description", "Alles"), ui.Answer(), Ui.Close());
                // With -query the run takes its settings file from -settings. The asserts below
                // find TargetPath and Description stored there as XML elements.
                Program.Run("-query", "-settings", settings);

                Assert.Equal(2, ui.Answered.Count);
                string archive = program.Archives().Single();
                // All three documents are exported, against the two named in the GUID-list test.
                Assert.Equal(3, new DataAccess().ReadIndexData(archive).Rows.Count);
                Assert.Equal("Alles", Program.Fields(Path.Combine(archive, "archive.txt"))["Description"]);
                string saved = File.ReadAllText(settings);
                Assert.Contains("<TargetPath>" + program.Target + "</TargetPath>", saved);
                Assert.Contains("<Description>Alles</Description>", saved);
            }
        }

        [Fact]
        public void SelectedDocumentsAreExported()
        {
            using (var program = new Program())
            using (var ui = new Ui())
            {
                ui.Do(Ui.Select(2, 0), Ui.Click("_buttonExportSel"), ui.Answer("TargetPath", program.Target), ui.Answer(), Ui.Close());
                Program.Run("-query", "-settings", Path.Combine(program.Folder, "ExportSettings.dat"));

                var index = new DataAccess().ReadIndexData(program.Archives().Single());
                // Only Guids[0] and Guids[2] may reach the index. Sorting the ids makes the check
                // independent of the index's row order.
                Assert.Equal(new[] { Program.Guids[0], Program.Guids[2] },
                             index.Rows.Cast<System.Data.DataRow>().Select(row => (string)row["UNIQUE_DOK_ID"]).OrderBy(id => id));
            }
        }

        [Fact]
        public void GoBdExportSetsTheDocumentOrganisationFlagWhileItRuns()
        {
            using (var program = new Program())
            using (var ui = new Ui())
            {
                string configDb = Path.Combine(program.Folder, "ConfigDb.xml");
                // The component id and version here match those in GoBdKey, which is where the
                // flag appears.
                File.WriteAllText(configDb, "<DmsConfigDb><Component Id=\"K0000018\" Version=\"3.0\" /></DmsConfigDb>");
                // PELDEREL_CONFIGDB points the run at this configuration file.
                Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", configDb);
                string flagDuringExport = null;
                // readFlag stores the registry value at the moment it is called and returns true,
                // so it can serve as a condition that holds while the export is still in progress.
                Func<bool> readFlag = () => { flagDuringExport = GoBdFlag(); return true; };
                try
                {
                    ui.Do(Ui.Click("_buttonGoBdExportAll"), () => Ui.Dialog != null && readFlag(),
                                       ui.Answer("TargetPath", program.Target), ui.Answer(), Ui.Close());
                    Program.Run("-query", "-settings", Path.Combine(program.Folder, "ExportSettings.dat"));
                    }
                finally
                {
                    // The variable is cleared in finally, so a failing run does not leave it set
                    // for the tests that run after it.
                    Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", null);
                }

                // The flag reads "1" while the export runs.
                Assert.Equal("1", flagDuringExport);
                // After the run the flag reads "0", so the value is reset rather than deleted.
                Assert.Equal("0", GoBdFlag());
                Assert.Equal(3, new DataAccess().ReadIndexData(program.Archives().Single()).Rows.Count);
            }
        }

        [Fact]
        public void CommandLineOptionsAreReadByNameAndSwitchesByPresence()
        {
            // "-GuidList" is given in mixed case. "ignored" follows the switch -query and must not
            // be taken as its value.
            var commandLine = new CommandLine(new[] { "-GuidList", "a.txt", "-compress", "-path", "/tmp/x", "-query", "ignored", "-dms" });

            Assert.Equal("a.txt", commandLine.GuidList);
            Assert.Equal("/tmp/x", commandLine.Path);
            Assert.True(commandLine.Compress);
            Assert.True(commandLine.Query);
            Assert.True(commandLine.Dms);
            // A switch that is absent reads false, and an option that is absent reads null.
            Assert.False(commandLine.ShowInExplorer);
            Assert.Null(commandLine.ArchiveName);
        }

        [Fact]
        public void AGuidListNeedsPathAndArchiveName()
        {
            using (var program = new Program())
            using (var ui = new Ui())
            {
                string list = program.GuidList(Program.Guids[0]);
                ui.Do(ui.Answer(), ui.Answer());
                // This run lacks -path, and the run after it lacks -archiveName.
                Program.Run("-guidlist", list, "-archiveName", "A");
                Program.Run("-guidlist", list, "-path", program.Target);

                // Both runs are refused with the same title, and no archive is written.
                Assert.Equal(new[] { "Dokumente exportieren", "Dokumente exportieren" }, ui.Answered);
                Assert.Empty(program.Archives());
            }
        }

        [Fact]
        public void TheRequestedClientMustBeTheActiveSystemAndDokorgHasNoWindow()
        {
            // The argument makes DOKORG the active document system for this test.
            using (var program = new Program("dmsTypeDokorg"))
            using (var ui = new Ui())
            {
                string list = program.GuidList(Program.Guids[0]);
                ui.Do(ui.Answer(), ui.Answer());
                // Asking for the DMS while DOKORG is active is refused.
                Program.Run("-dms", "-guidlist", list, "-path", program.Target, "-archiveName", "A");
                // A DOKORG system gets no window from -query, so this run also ends with a
                // message.
                Program.Run("-query");
                Assert.Equal(2, ui.Answered.Count);
                Assert.Empty(program.Archives());

                // The requested client now matches the active system, so the same list is
                // exported.
                Program.Run("-dokorg", "-guidlist", list, "-path", program.Target, "-archiveName", "A");
                Assert.Single(program.Archives());
                // Only the DMS gets the export date written back.
                Assert.DoesNotContain("EXPORT_DATUM", Program.Fields(Path.Combine(program.Store, Program.Guids[0], "index.txt")).Keys);
            }
        }

        [Fact]
        public void WithoutTheDdmaInterfaceNothingIsExported()
        {
            using (var program = new Program())
            using (var ui = new Ui())
            {
                string list = program.GuidList(Program.Guids[0]);
                // Removing the store takes away the document interface before the run.
                Directory.Delete(program.Store, true);
                ui.Do(ui.Answer());
                Program.Run("-guidlist", list, "-path", program.Target, "-archiveName", "A");

                Assert.Single(ui.Answered);
                Assert.Empty(program.Archives());
                Directory.CreateDirectory(program.Store);
            }
        }

        [Fact]
        public void AnInvalidGuidStopsTheListAndAnUnknownOneIsRecordedAsError()
        {
            using (var program = new Program())
            using (var ui = new Ui())
            {
                ui.Do(ui.Answer());
                // "kein-guid" cannot be parsed as a GUID, so the whole list is rejected and no
                // archive is made.
                Program.Run("-guidlist", program.GuidList(Program.Guids[0], "kein-guid", Program.Guids[1]), "-path", program.Target, "-archiveName", "A");
                Assert.Single(ui.Answered);
                Assert.Empty(program.Archives());

                // Guid.Empty parses as a GUID but names no document. The run goes on and records
                // that entry as an error.
                Program.Run("-guidlist", program.GuidList(Program.Guids[0], Guid.Empty.ToString(), Program.Guids[1]), "-path", program.Target, "-archiveName", "A");
                string archive = program.Archives().Single();
                var data = Program.Fields(Path.Combine(archive, "archive.txt"));
                // The two known documents are counted, and the unknown one goes only into the
                // error count.
                Assert.Equal("2", data["Documents"]);
                Assert.Equal("1", data["Errors"]);
                // The log names the failing entry by its position in the list.
                Assert.Contains("Fehler bei Dokument 2", File.ReadAllText(Path.Combine(archive, "PELDEREL_StructuredExport.log")));
                // With an unknown entry in the middle, a 00002 folder still has to exist in the
                // client's folder.
                Assert.True(Directory.Exists(Path.Combine(archive, "Musterbau GmbH", "00002")));
            }
        }

        [Fact]
        public void CustomExportOfASaperionSystemHoldsTheArchivesCustomFields()
        {
            using (var program = new Program("DMS_TYPE_SAPERION"))
            using (var ui = new Ui())
            {
                // The archive client, logged in, with its settings and documents in the test's folder.
                string bin = Path.GetDirectoryName(typeof(Program).Assembly.Location);
                // The client's settings are copied with their document and ini paths replaced by
                // relative ones, so the archive's data stays in the test's folder.
                File.WriteAllText(Path.Combine(program.Folder, "archive.xml"), File.ReadAllText(Path.Combine(bin, "Saperion.settings.xml"))
                    .Replace("Documents=\"~/.local/share/Saperion/Documents\" Ini=\"~/.config/Saperion\"", "Documents=\"archive\" Ini=\"ini\""));
                // SAPERION_SETTINGS points the archive client and the export run at this copy.
                Environment.SetEnvironmentVariable("SAPERION_SETTINGS", Path.Combine(program.Folder, "archive.xml"));
                var archive = new Saperion.Application();
                archive.Login("OCR", "geheim");
                // I_ARCHIV is entered as an index table, and BEMERKUNG as its custom export field.
                archive.WriteString("DVOCXQuickInfo", "IndexTables", "I_ARCHIV", 1);
                archive.WriteString("I_ARCHIV", "CustomExportFields", "BEMERKUNG", 1);
                Saperion.Document document = archive.CreateDoc();
                document.Dbname = "I_ARCHIV";
                document.SetProperty("UNIQUE_DOK_ID", Program.Guids[0]);
                document.SetProperty("BEMERKUNG", "geprüft");
                // The document has to be stored before the export can find it by UNIQUE_DOK_ID.
                Assert.True(document.Store());

                ui.Do(ui.Answer());
                Program.Run("-guidlist", program.GuidList(Program.Guids[0]), "-path", program.Target, "-archiveName", "A", "-custom");

                // With -custom, each custom field is written as one NAME=value line, and only the
                // listed field appears.
                Assert.Equal(new[] { "BEMERKUNG=geprüft" }, File.ReadAllLines(Path.Combine(program.Target, "A", "Musterbau GmbH", "00001", "customProperties.txt")));
            }
        }

        [Fact]
        public void ACompressedArchiveReplacesItsFolder()
        {
            using (var program = new Program())
            {
                // The list holds every GUID, and -compress is set.
                Program.Run("-guidlist", program.GuidList(Program.Guids), "-path", program.Target, "-archiveName", "Z", "-compress");

                // Only the zip remains under -path, so the archive folder is removed after
                // compressing.
                Assert.Equal(new[] { Path.Combine(program.Target, "Z.zip") }, program.Archives());
                // Backslashes are turned into slashes because an entry name may use either
                // separator.
                using (var zip = ZipFile.OpenRead(Path.Combine(program.Target, "Z.zip")))
                    Assert.Contains(zip.Entries, entry => entry.FullName.Replace('\\', '/') == "Nordhandel KG/00003/index.txt");
            }
        }

        [Fact]
        public void ACancelledPathChoiceExportsNothingAndKeepsTheSettings()
        {
            using (var program = new Program())
            using (var ui = new Ui())
            {
                string settings = Path.Combine(program.Folder, "ExportSettings.dat");
                // The path choice is cancelled here.
                ui.Do(Ui.Click("_buttonExportAll"), ui.Cancel(), Ui.Close());
                Program.Run("-query", "-settings", settings);

                Assert.Single(ui.Answered);
                Assert.Empty(program.Archives());
                // A cancelled choice also leaves the settings file unwritten.
                Assert.False(File.Exists(settings));
            }
        }

        /// <summary>
        /// This reads the "GoBD-Export" value under GoBdKey. It is null when the key is missing or
        /// when the value is not a string.
        /// </summary>
        private static string GoBdFlag()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(GoBdKey))
                return key?.GetValue("GoBD-Export") as string;
        }
    }
}
