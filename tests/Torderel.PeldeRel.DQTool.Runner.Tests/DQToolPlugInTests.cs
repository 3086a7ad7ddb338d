/*
 * Runs the data-quality check plug-ins the way the runner joins them: the runner loads the plug-in
 * assembly, builds the root work item with the host's services, the shared data layer (part 021),
 * its issue-document holder and system manager, and runs the plug-in (package by package where it
 * asks for it). The checks' SQL and the data layer's reads of clients and the filing structure run
 * against the DMS database (the SQL Server replacement) in a transaction of the test that holds
 * the test's rows and is rolled back at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torderel.PeldeRel.DQTool.PlugIn.ARP;
using Torderel.PeldeRel.DQTool.PlugIn.ARP.Data;
using Torderel.PeldeRel.DQTool.PlugIn.DeletedMandantData;
using Torderel.PeldeRel.DQTool.PlugIn.DokuBelegNummer;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.DQTool.PlugIn.InvalidChars;
using Torderel.PeldeRel.DQTool.PlugIn.Status;
using Torderel.PeldeRel.DQTool.PlugIn.UniqueDocId;
using Xunit;

namespace Torderel.PeldeRel.DQTool.Runner.Tests
{
    /// <summary>
    /// Tests each data-quality plug-in through DQToolRunner. Each test builds a runner over one
    /// plug-in assembly and opens a TestDatabase on it. It then inserts archive or receipt rows
    /// with sys ids just above Id, runs the plug-in and reads back what it filed through the
    /// runner's IssueDocumentHolder. The assertions check issue keys, incorrect and proposed data,
    /// and validation types. Some tests also call the plug-in's ProposedDataProvider,
    /// DmsDataProvider or TryGetPreallocationData with the values a user would choose.
    /// </summary>
    public class DQToolPlugInTests
    {
        /// <summary>
        /// The test rows use sys ids Id + 1 to Id + 5, all still below int.MaxValue (2147483647).
        /// Documents keeps only ids above Id, so anything else the plug-in files is ignored.
        /// </summary>
        private const int Id = 2147000000;

        /// <summary>The test's documents that the plug-in filed, by sys id.</summary>
        private static Dictionary<int, DQToolDocumentResult> Documents(DQToolRunner runner, IDQToolPlugIn plugIn)
        {
            // ToDictionary throws on a repeated sys id, so the plug-in must file each document at
            // most once.
            return runner.IssueDocumentHolder.GetIssueDocuments(plugIn.PlugInId).Where(d => d.XXSysId > Id).ToDictionary(d => d.XXSysId);
        }

        [Fact]
        public void Runner_FindsThePlugInsOfItsFolder_WithTheirIdsAndNames()
        {
            // PlugInsIn scans the folder of the runner's own assembly for plug-in assemblies.
            var runner = new DQToolRunner(DQToolRunner.PlugInsIn(Path.GetDirectoryName(typeof(DQToolRunner).Assembly.Location)));

            // Exactly these six plug-ins are expected, listed in ascending id order.
            Assert.Equal(new[] { "3 UniqueDocId", "4 DokuBelegNummer", "5 InvalidChars", "6 Status", "7 ARP", "11 DeletedMandantData" },
                         runner.PlugIns.Select(p => p.PlugInId + " " + p.PlugInName));
            // DisplayName is a separate text from PlugInName. Index 0 is the plug-in with id 3.
            Assert.Equal("Eindeutige Dokument-ID", runner.PlugIns[0].DisplayName);
        }

        [Fact]
        public void UniqueDocId_ReportsBadlyFormattedEmptyAndDuplicatedIds_EachWithANewId()
        {
            // The runner gets only this one assembly, so PlugIns.Single() below returns its
            // plug-in.
            var runner = new DQToolRunner(new[] { typeof(UidEntryPoint).Assembly });
            using (var database = new TestDatabase(runner))
            {
                string duplicate = Guid.NewGuid().ToString();
                // The rows are: two sharing one id, one with a braced GUID, one with no id, and
                // one with a valid unique id. Only the last of these must not be filed.
                database.InsertArchive(Id + 1, 240001, duplicate);
                database.InsertArchive(Id + 2, 240002, duplicate);
                database.InsertArchive(Id + 3, 240003, "{" + Guid.NewGuid() + "}");
                database.InsertArchive(Id + 4, 240004, null);
                database.InsertArchive(Id + 5, 240005, Guid.NewGuid().ToString());
                var plugIn = runner.PlugIns.Single();

                runner.Run(plugIn);

                var documents = Documents(runner, plugIn);
                // Both duplicates are filed. The key joins the issue, the document number and the
                // sys id, for example MultipleUID_240001_2147000001.
                Assert.Equal(new[] { Id + 1, Id + 2, Id + 3, Id + 4 }, documents.Keys.OrderBy(k => k));
                Assert.Equal("MultipleUID_240001_" + (Id + 1), documents[Id + 1].IssueKeys.Single());
                Assert.Equal("IncorrectFormatedUID_240003_" + (Id + 3), documents[Id + 3].IssueKeys.Single());
                Assert.Equal("EmptyUID_240004_" + (Id + 4), documents[Id + 4].IssueKeys.Single());
                // The second duplicate's incorrect value is the id it shares with the first.
                Assert.Equal(duplicate, documents[Id + 2].Validation.IncorrectData["UNIQUE_DOK_ID"].Value);
                // Every proposal is an upper-case GUID in the 8-4-4-4-12 form, without braces.
                Assert.All(documents.Values, d => Assert.Matches("^[0-9A-F]{8}(-[0-9A-F]{4}){3}-[0-9A-F]{12}$", d.Validation.ProposedData["UNIQUE_DOK_ID"]));
                // The two duplicates get different new ids.
                Assert.NotEqual(documents[Id + 1].Validation.ProposedData["UNIQUE_DOK_ID"], documents[Id + 2].Validation.ProposedData["UNIQUE_DOK_ID"]);
                Assert.All(documents.Values, d => Assert.Equal(DQToolValidationType.FindOnly, d.Validation.ValidationType));
            }
        }

        [Fact]
        public void DokuBelegNummer_ReportsZeroAndDuplicatedNumbers_ProposingTheNextFreeNumbers()
        {
            var runner = new DQToolRunner(new[] { typeof(DokuBelegNummerEntryPoint).Assembly });
            using (var database = new TestDatabase(runner))
            {
                // This is read before the inserts, so Max adds the duplicated number 240011 from
                // below. Every proposal must exceed both values.
                int highest = Math.Max(runner.SystemManager.GetHighestDocumentNumber("I_ARCHIV"), 240011);
                // Sys id Id + 1 has number 0, and Id + 2 and Id + 3 share the number 240011.
                database.InsertArchive(Id + 1, 0, Guid.NewGuid().ToString());
                database.InsertArchive(Id + 2, 240011, Guid.NewGuid().ToString());
                database.InsertArchive(Id + 3, 240011, Guid.NewGuid().ToString());
                var plugIn = runner.PlugIns.Single();

                runner.Run(plugIn);

                var documents = Documents(runner, plugIn);
                Assert.Equal("DokuBelegNummerIsZero_" + (Id + 1), documents[Id + 1].IssueKeys.Single());
                // Only the later duplicate is checked for the DuplicateDokuBelegNummer key. The
                // next assertion still shows that all three documents are filed.
                Assert.Equal("DuplicateDokuBelegNummer_" + (Id + 3), documents[Id + 3].IssueKeys.Single());
                Assert.Equal(new[] { "0", "240011", "240011" }, documents.Values.OrderBy(d => d.XXSysId).Select(d => d.Validation.IncorrectData["DOKU_NR"].Value));
                var proposed = documents.Values.Select(d => int.Parse(d.Validation.ProposedData["DOKU_NR"])).ToList();
                // The three filed documents get three different proposed numbers.
                Assert.Equal(3, proposed.Distinct().Count());
                Assert.All(proposed, number => Assert.True(number > highest));
            }
        }

        [Fact]
        public void InvalidChars_FilesOneDocumentPerRow_ShowingTheControlCharactersAndProposingTheTextWithout()
        {
            var runner = new DQToolRunner(new[] { typeof(InvalidCharsEntryPoint).Assembly });
            using (var database = new TestDatabase(runner))
            {
                database.InsertArchive(Id + 1, 240021, Guid.NewGuid().ToString(), subject: "Rech\u0001nung\tMai", remark: "Notiz\u001F");
                database.InsertArchive(Id + 2, 240022, Guid.NewGuid().ToString(), subject: "Zeile\r\nzwei");
                database.InsertReceipt(Id + 3, 240023, bookingText: "Strom\u0007");
                var plugIn = runner.PlugIns.Single();

                runner.Run(plugIn);

                var documents = Documents(runner, plugIn);
                // Id + 2 is not filed, so CR, LF and tab do not count as invalid.
                Assert.Equal(new[] { Id + 1, Id + 3 }, documents.Keys.OrderBy(k => k));
                var document = documents[Id + 1];
                // There is one key for the row even though two fields are wrong, and that key
                // names only BETREFF.
                Assert.Equal("InvalidCharsIn_BETREFF", document.IssueKeys.Single());
                Assert.Equal("Rech0x01nung\tMai", document.Validation.IncorrectData["BETREFF"].Value);
                Assert.Equal("Notiz0x1F", document.Validation.IncorrectData["BEMERKUNG"].Value);
                // The proposals drop the control characters but keep the tab.
                Assert.Equal("Rechnung\tMai", document.Validation.ProposedData["BETREFF"]);
                Assert.Equal("Notiz", document.Validation.ProposedData["BEMERKUNG"]);
                Assert.Equal("Strom", documents[Id + 3].Validation.ProposedData["BUCHUNGSTEXT"]);
            }
        }

        [Fact]
        public void Status_ReportsNotEditableAndUnknownStates_AndProposesTheChosenState()
        {
            var runner = new DQToolRunner(new[] { typeof(StatusEntryPoint).Assembly });
            using (var database = new TestDatabase(runner))
            {
                // State 901 is editable and 902 is flagged as not editable.
                database.Execute("INSERT INTO N_DOKU_STATUS (DOKU_STATUS_ID, DOKU_STATUS_BEZ, DOKU_STATUS_NICHTEDITIERBAR, SYSINDEXSTATE) VALUES (901, 'DQ offen', 0, 0), (902, 'DQ erledigt', 1, 0)");
                // Id + 1 uses the non-editable state, Id + 2 a state that does not exist, and Id +
                // 3 the editable one, which must not be filed.
                database.InsertArchive(Id + 1, 240031, Guid.NewGuid().ToString(), state: "DQ erledigt");
                database.InsertArchive(Id + 2, 240032, Guid.NewGuid().ToString(), state: "DQ unbekannt");
                database.InsertArchive(Id + 3, 240033, Guid.NewGuid().ToString(), state: "DQ offen");
                var plugIn = runner.PlugIns.Single();

                runner.Run(plugIn);

                var documents = Documents(runner, plugIn);
                Assert.Equal(new[] { Id + 1, Id + 2 }, documents.Keys.OrderBy(k => k));
                Assert.Equal("InactiveState", documents[Id + 1].IssueKeys.Single());
                Assert.Equal("Der Status 'DQ erledigt' ist nicht editierbar.", documents[Id + 1].Validation.ErrorText);
                Assert.Equal("NotExistingState", documents[Id + 2].IssueKeys.Single());
                Assert.Equal("DQ unbekannt", documents[Id + 2].Validation.IncorrectData["DOKU_STATUS"].Value);
                // Issue groups collect the filed documents by issue key, and the group with
                // InactiveState must contain Id + 1.
                var group = runner.IssueDocumentHolder.GetIssueGroups(plugIn.PlugInId).Single(g => g.IssueKeys.Contains("InactiveState"));
                Assert.Contains(documents[Id + 1], group.Documents);

                var chosen = new Dictionary<string, string> { { "DOKU_STATUS", "DQ offen" } };
                // The validation's ProposedDataProvider takes the document and the user's choice,
                // and the chosen state becomes its proposed DOKU_STATUS.
                documents[Id + 2].Validation.ProposedDataProvider(documents[Id + 2], chosen);
                Assert.Equal("DQ offen", documents[Id + 2].Validation.ProposedData["DOKU_STATUS"]);
            }
        }

        [Fact]
        public void DeletedMandantData_ReportsDocumentsOfDeletedClientsInEveryPackage_AndProposesTheChosenClientWithItsOnlyCostCentre()
        {
            var runner = new DQToolRunner(new[] { typeof(DeletedMandantDataEntryPoint).Assembly });
            using (var database = new TestDatabase(runner))
            {
                // This is the only client inserted, together with the KZL_UNT, KZL_NL and KZL_SG
                // values the proposal is expected to copy, for example KZL_UNT_ID 990007.
                database.Execute("INSERT INTO N_MANDANT (MANDANT_ID, MANDANT_NR, MANDANT_BEZ, MANDANT_GRUPPE, KZL_UNT_ID, KZL_UNT_NR, MANDANT_UNTERNEHMEN, " +
                                 "KZL_NL_ID, KZL_NL_NR, MANDANT_NL, KZL_SG_ID, KZL_SG_NR, KZL_SG_BEZ, SYSINDEXSTATE) " +
                                 "VALUES ('DQ00000001', '90900', 'Neu GmbH', 'Gruppe A', 990007, '7', 'Kanzlei DQ', 'DQNL1', '10', 'Mitte', 'DQSG1', '20', 'Steuern', 0)");
                // This KZL_KST row is the only one inserted for KZL_UNT 990007, and the proposal
                // picks it without a choice from the user.
                database.Execute("INSERT INTO N_KZL_KST (KZL_KST_ID, KZL_KST_NR, KZL_KST_BEZ, KZL_UNT_LINK, SYSINDEXSTATE) VALUES ('DQKS1', '30', 'Kostenstelle 30', 990007, 0)");
                // This AUFTRAG row of the inserted client is the one the user chooses by number
                // below.
                database.Execute("INSERT INTO N_AUFTRAG (AUFTRAG_AJ_NR, AUFTRAG_BEZ, MANDANT_ID, MANDANT_NR, SYSINDEXSTATE) VALUES ('DQ24100001', 'Jahresabschluss 2024', 'DQ00000001', '90900', 0)");
                // Id + 1 and the receipt Id + 3 point to client DQ00000099, which the test expects
                // to be reported. Id + 2 uses the inserted client and must not be filed.
                database.InsertArchive(Id + 1, 240041, Guid.NewGuid().ToString(), clientId: "DQ00000099", clientNumber: "90901");
                database.InsertArchive(Id + 2, 240042, Guid.NewGuid().ToString(), clientId: "DQ00000001", clientNumber: "90900");
                database.InsertReceipt(Id + 3, 260041, clientId: "DQ00000099", clientNumber: "90901");
                var plugIn = runner.PlugIns.Single();

                var status = runner.Run(plugIn);

                // The run's status must show it completed.
                Assert.True(status.IsCompleted);
                var documents = Documents(runner, plugIn);
                Assert.Equal(new[] { Id + 1, Id + 3 }, documents.Keys.OrderBy(k => k));
                Assert.Equal("Mandant ist gelöscht", documents[Id + 1].Validation.ErrorText);
                // The receipt is filed with Verify, and its client number is among its incorrect
                // fields.
                Assert.Equal(DQToolValidationType.Verify, documents[Id + 3].Validation.ValidationType);
                Assert.Equal("90901", documents[Id + 3].Validation.IncorrectData["MANDANT_NR"].Value);
                // AUFTRAG_AJ_NR is among the archive document's incorrect fields but not among the
                // receipt's.
                Assert.True(documents[Id + 1].Validation.IncorrectData.ContainsKey("AUFTRAG_AJ_NR"));
                Assert.False(documents[Id + 3].Validation.IncorrectData.ContainsKey("AUFTRAG_AJ_NR"));
                var group = runner.IssueDocumentHolder.GetIssueGroups(plugIn.PlugInId).Single(g => g.Documents.Contains(documents[Id + 1]));
                // The archive document and the receipt land in the same issue group, although they
                // come from different tables.
                Assert.Contains(documents[Id + 3], group.Documents);

                // The plug-in itself gives the proposal for the client id and order number the
                // user chose.
                plugIn.ProposedDataProvider(documents[Id + 1], new Dictionary<string, string> { { "MANDANT_ID", "DQ00000001" }, { "AUFTRAG_AJ_NR", "DQ24100001" } });

                var proposed = documents[Id + 1].Validation.ProposedData;
                // The proposal fills the client's number, its KZL fields (for example 990007 as
                // KZL_UNT_ID), the single KZL_KST id and the order's name.
                Assert.Equal("90900", proposed["MANDANT_NR"]);
                Assert.Equal("Mitte", proposed["KZL_NL_BEZ"]);
                Assert.Equal("990007", proposed["KZL_UNT_ID"]);
                Assert.Equal("DQKS1", proposed["KZL_KST_ID"]);
                Assert.Equal("Jahresabschluss 2024", proposed["AUFTRAG_BEZ"]);
            }
        }

        [Fact]
        public void DeletedMandantData_OffersNoOrdersAndCasesWithoutAClient()
        {
            var runner = new DQToolRunner(new[] { typeof(DeletedMandantDataEntryPoint).Assembly });
            // No rows are inserted; only the setup of TestDatabase is used.
            using (new TestDatabase(runner))
            {
                var plugIn = runner.PlugIns.Single();
                // An empty MANDANT_ID stands for a form where no client has been filled in.
                var filled = new Dictionary<string, string> { { "MANDANT_ID", "" } };

                runner.Run(plugIn);

                // Both lookups must return a Result table with no rows.
                Assert.Empty(plugIn.DmsDataProvider("AUFTRAG_AJ_NR", "MANDANT_ID", filled).Tables["Result"].Rows);
                Assert.Empty(plugIn.DmsDataProvider("RA_AKTEN_NR", "MANDANT_ID", filled).Tables["Result"].Rows);
            }
        }

        [Fact]
        public void ARP_FilesDocumentsWhoseFolderNameDoesNotFitTheFolderId_ProposesTheFolderOfTheId_AndListsTheFoldersOfTheChosenArea()
        {
            var runner = new DQToolRunner(new[] { typeof(ARPEntryPoint).Assembly });
            using (var database = new TestDatabase(runner))
            {
                // There is one area, 990001, with folders 990002 and 990004, and register 990003
                // lies in folder 990002.
                database.Execute("INSERT INTO N_ARP_BEREICH (ARP_BEREICH_ID, ARP_BEREICH_BEZ, ARP_BEREICH_BEZ_DMS, SYSINDEXSTATE) VALUES (990001, 'DQ Bereich', 'DQ Bereich', 0)");
                database.Execute("INSERT INTO N_ARP_ORDNER (ARP_ORDNER_ID, ARP_ORDNER_BEZ, ARP_BEREICH_LINK, SYSINDEXSTATE) VALUES (990002, 'DQ Ordner', 990001, 0), (990004, 'DQ Ablage', 990001, 0)");
                database.Execute("INSERT INTO N_ARP_REGISTER (ARP_REGISTER_ID, ARP_REGISTER_BEZ, ARP_ORDNER_LINK, SYSINDEXSTATE) VALUES (990003, 'DQ Register', 990002, 0)");
                // This parameterised update files a document in area 990001 under the given folder
                // and register ids and names.
                const string filed = "UPDATE I_ARCHIV SET ARP_BEREICH_ID = 990001, ARP_BEREICH_BEZ = 'DQ Bereich', ARP_ORDNER_ID = @folder, ARP_ORDNER_BEZ = @folderName, " +
                                     "ARP_REGISTER_ID = @register, ARP_REGISTER_BEZ = @registerName WHERE XXSYSID = @id";
                database.InsertArchive(Id + 1, 240051, Guid.NewGuid().ToString());
                // Id + 1 has folder id 990002 but a folder name that does not match it.
                database.Execute(filed, "@folder", 990002, "@folderName", "Falscher Ordner", "@register", 990003, "@registerName", "DQ Register", "@id", Id + 1);
                database.InsertArchive(Id + 2, 240052, Guid.NewGuid().ToString());
                // For Id + 2 the id and name match, so it is not filed.
                database.Execute(filed, "@folder", 990002, "@folderName", "DQ Ordner", "@register", 990003, "@registerName", "DQ Register", "@id", Id + 2);
                var plugIn = runner.PlugIns.Single();

                runner.Run(plugIn);

                var documents = Documents(runner, plugIn);
                Assert.Equal(new[] { Id + 1 }, documents.Keys);
                var document = documents[Id + 1];
                Assert.Equal("FindIncorrectFolderIdDescriptionConnection", document.IssueKeys.Single());
                Assert.Equal(DQToolValidationType.SingleSelection, document.Validation.ValidationType);
                // The proposal keeps the folder id and takes that folder's name from the
                // structure.
                Assert.Equal("990002", document.Validation.ProposedData["ARP_ORDNER_ID"]);
                Assert.Equal("DQ Ordner", document.Validation.ProposedData["ARP_ORDNER_BEZ"]);
                Assert.Equal("Falscher Ordner", document.Validation.IncorrectData["ARP_ORDNER_BEZ"].Value);

                // These are the user's choices: area 990001 and the other folder, 990004.
                var filled = new Dictionary<string, string> { { "ARP_BEREICH_ID", "990001" }, { "ARP_ORDNER_ID", "990004" } };
                // A copy of the choices is passed, so DmsDataProvider cannot change the dictionary
                // used below.
                var folders = plugIn.DmsDataProvider("ARP_ORDNER_ID", "ARP_BEREICH_ID", new Dictionary<string, string>(filled)).Tables["Result"];
                // The folders of the chosen area come back in name order, so 990004 comes before
                // 990002.
                Assert.Equal(new[] { "DQ Ablage", "DQ Ordner" }, folders.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["ARP_ORDNER_BEZ"]));
                // The area's name is derived from its id for the preallocation.
                Assert.Equal("DQ Bereich", plugIn.TryGetPreallocationData("ARP_BEREICH_ID", "ARP_ORDNER_ID", filled));
                plugIn.ProposedDataProvider(document, filled);
                // The proposal takes the chosen area and folder, and resets the register to id 0
                // with an empty name.
                Assert.Equal(new[] { "ARP_BEREICH_ID=990001", "ARP_BEREICH_BEZ=DQ Bereich", "ARP_ORDNER_ID=990004", "ARP_ORDNER_BEZ=DQ Ablage", "ARP_REGISTER_ID=0", "ARP_REGISTER_BEZ=" },
                             document.Validation.ProposedData.Select(p => p.Key + "=" + p.Value));
            }
        }

        [Fact]
        public void ARP_ProposesNoRegisterOfAnotherFolder()
        {
            var runner = new DQToolRunner(new[] { typeof(ARPEntryPoint).Assembly });
            using (var database = new TestDatabase(runner))
            {
                database.Execute("INSERT INTO N_ARP_BEREICH (ARP_BEREICH_ID, ARP_BEREICH_BEZ, ARP_BEREICH_BEZ_DMS, SYSINDEXSTATE) VALUES (990001, 'DQ Bereich', 'DQ Bereich', 0)");
                database.Execute("INSERT INTO N_ARP_ORDNER (ARP_ORDNER_ID, ARP_ORDNER_BEZ, ARP_BEREICH_LINK, SYSINDEXSTATE) VALUES (990002, 'DQ Ordner', 990001, 0), (990004, 'DQ Ablage', 990001, 0)");
                database.Execute("INSERT INTO N_ARP_REGISTER (ARP_REGISTER_ID, ARP_REGISTER_BEZ, ARP_ORDNER_LINK, SYSINDEXSTATE) VALUES (990003, 'DQ Register', 990002, 0)");
                database.InsertArchive(Id + 1, 240061, Guid.NewGuid().ToString());
                // Folder 990004 is right, but register 990003 belongs to folder 990002.
                database.Execute("UPDATE I_ARCHIV SET ARP_BEREICH_ID = 990001, ARP_BEREICH_BEZ = 'DQ Bereich', ARP_ORDNER_ID = 990004, ARP_ORDNER_BEZ = 'DQ Ablage', " +
                                 "ARP_REGISTER_ID = 990003, ARP_REGISTER_BEZ = '' WHERE XXSYSID = @id", "@id", Id + 1);
                var plugIn = runner.PlugIns.Single();

                runner.Run(plugIn);

                var proposed = Documents(runner, plugIn)[Id + 1].Validation.ProposedData;
                Assert.Equal("990004", proposed["ARP_ORDNER_ID"]);
                // The folder is kept and the register is proposed as 0.
                Assert.Equal("0", proposed["ARP_REGISTER_ID"]);
            }
        }

        [Fact]
        public void ARP_LeavesADocumentWhoseFolderIdNoLongerExists_ToTheUser()
        {
            var runner = new DQToolRunner(new[] { typeof(ARPEntryPoint).Assembly });
            using (var database = new TestDatabase(runner))
            {
                database.Execute("INSERT INTO N_ARP_BEREICH (ARP_BEREICH_ID, ARP_BEREICH_BEZ, ARP_BEREICH_BEZ_DMS, SYSINDEXSTATE) VALUES (990001, 'DQ Bereich', 'DQ Bereich', 0)");
                database.Execute("INSERT INTO N_ARP_ORDNER (ARP_ORDNER_ID, ARP_ORDNER_BEZ, ARP_BEREICH_LINK, SYSINDEXSTATE) VALUES (990002, 'DQ Ordner', 990001, 0), (990004, 'DQ Ablage', 990001, 0)");
                // The register's name lies in both folders of the area, so it points to no one folder.
                database.Execute("INSERT INTO N_ARP_REGISTER (ARP_REGISTER_ID, ARP_REGISTER_BEZ, ARP_ORDNER_LINK, SYSINDEXSTATE) VALUES (990003, 'DQ Register', 990002, 0), (990005, 'DQ Register', 990004, 0)");
                database.InsertArchive(Id + 1, 240071, Guid.NewGuid().ToString());
                // Folder 990009 is not in N_ARP_ORDNER, and the register's name cannot point to a
                // single folder.
                database.Execute("UPDATE I_ARCHIV SET ARP_BEREICH_ID = 990001, ARP_BEREICH_BEZ = 'DQ Bereich', ARP_ORDNER_ID = 990009, ARP_ORDNER_BEZ = 'Alter Ordner', " +
                                 "ARP_REGISTER_ID = 990003, ARP_REGISTER_BEZ = 'DQ Register' WHERE XXSYSID = @id", "@id", Id + 1);
                var plugIn = runner.PlugIns.Single();

                runner.Run(plugIn);

                var document = Documents(runner, plugIn)[Id + 1];
                // Contains is used because the document may carry more issue keys. UserInput
                // leaves the choice of folder to the user.
                Assert.Contains("FindDeadFolder", document.IssueKeys);
                Assert.Equal(DQToolValidationType.UserInput, document.Validation.ValidationType);
            }
        }

        [Fact]
        public void ARP_FindsAFolderByItsNameInTheGivenArea_WhenAnotherAreaHasAFolderOfTheSameName()
        {
            var runner = new DQToolRunner(new[] { typeof(ARPEntryPoint).Assembly });
            using (var database = new TestDatabase(runner))
            {
                database.Execute("INSERT INTO N_ARP_BEREICH (ARP_BEREICH_ID, ARP_BEREICH_BEZ, ARP_BEREICH_BEZ_DMS, SYSINDEXSTATE) VALUES (990001, 'DQ Bereich', 'DQ Bereich', 0), (990006, 'DQ Archiv', 'DQ Archiv', 0)");
                database.Execute("INSERT INTO N_ARP_ORDNER (ARP_ORDNER_ID, ARP_ORDNER_BEZ, ARP_BEREICH_LINK, SYSINDEXSTATE) VALUES (990002, 'DQ Ordner', 990001, 0), (990007, 'DQ Ordner', 990006, 0)");
                // The structure is read through the runner's root work item, without running the
                // plug-in.
                var structure = new ARPSharedLayerAccess(runner.RootWorkItem);

                // The same folder name resolves to 990002 in area 990001 and to 990007 in area
                // 990006, so the lookup depends on the area given.
                Assert.Equal(990002, structure.GetOrdnerIdByBez("DQ Ordner", 990001));
                Assert.Equal(990007, structure.GetOrdnerIdByBez("DQ Ordner", 990006));
            }
        }
    }
}
