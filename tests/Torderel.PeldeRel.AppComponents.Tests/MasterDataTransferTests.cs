/*
 * The master-data transfer through the orchestrator work item, as the tool's wizard hands it the
 * options of the command line: companies and clients of the master-data system into the DMS
 * database, with the transfer protocol; the environment checks that refuse a run; the trace level
 * that the one-record transfers raise while they run.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Xunit;
using TransferTraceManager = Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.Services.TraceManager;

namespace Torderel.PeldeRel.AppComponents.Tests
{
    public class MasterDataTransferTests : RolledBackTest
    {
        /// <summary>
        /// Runs the transfer of the command line's options; the protocol is read before the
        /// orchestrator ends (and closes it).
        /// </summary>
        private static DataTransferResult RunTransfer(out string protocol, params string[] commandLine)
        {
            // The same parsing the tool applies to its own command line turns the arguments into
            // transfer options, so a test runs what a line such as tool.exe /MANDANTEN stands for.
            var options = AppComponents.Service<ICommandLineManager>().CreateDataTransferOptions(commandLine);
            // The orchestrator is created as a work item below the root; the caller has to
            // terminate it, which the finally does even when the run or the read throws.
            var orchestrator = AppComponents.Service<IWorkItemManager>().GetWorkItem<IMasterDataTransferOrchestratorWorkItem>(AppComponents.RootWorkItem);
            try
            {
                DataTransferResult result = orchestrator.RunMasterDataMasterDataTransfer(options);
                // Shared read, write and delete access lets the file open while the orchestrator
                // still holds the protocol it writes; it is read in the platform's default
                // encoding.
                using (var stream = new FileStream(result.ReportPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                using (var reader = new StreamReader(stream, Encoding.Default))
                    protocol = reader.ReadToEnd();
                return result;
            }
            finally
            {
                ((WorkItem)orchestrator).Terminate();
            }
        }

        /// <summary>A company of the master-data system with a branch, a subject group and a cost centre (all named by their GUID).</summary>
        private static string Company(string company, string branch, string subjectGroup, string costCentre)
        {
            // Number takes 4 fresh unique characters on each call, so two companies built in the
            // same run differ.
            return $"<Company Number='{AppComponents.Unique(4)}' Name='Kanzlei Test' Guid='{company}'>" +
                   $"<Branches><Branch Number='1' Name='Hauptsitz' Guid='{branch}'/></Branches>" +
                   $"<SubjectGroups><SubjectGroup Number='1' Name='Steuern' Guid='{subjectGroup}'/></SubjectGroups>" +
                   $"<CostCentres><CostCentre Number='100' Name='Verwaltung' Guid='{costCentre}'/></CostCentres></Company>";
        }

        /// <summary>
        /// The two cases run the clients transfer once with TransClientXml set to 1 and once set to
        /// 0, the two modes the test name states; the same asserts hold for both.
        /// </summary>
        [Theory]
        [InlineData("1")]
        [InlineData("0")]
        public void Clients_TransfersTheClientsOfTheMasterDataSystem_InXmlPackagesOrOneByOne_AndWritesTheProtocol(string packages)
        {
            // Deleting first leaves exactly one row for the property, whatever an earlier run left
            // there.
            AppComponents.Sql("DELETE FROM u_dms_eigenschaften WHERE eigenschaft = 'TransClientXml'");
            AppComponents.Sql("INSERT INTO u_dms_eigenschaften (eigenschaft, wert) VALUES ('TransClientXml', @packages)", "@packages", packages);
            string company = Guid.NewGuid().ToString(), branch = Guid.NewGuid().ToString(), subjectGroup = Guid.NewGuid().ToString();
            string client = Guid.NewGuid().ToString(), number = AppComponents.Unique(8);
            // The client refers to company, branch and subject group by their GUIDs; the cost
            // centre gets a GUID that nothing refers to.
            AppComponents.MasterData(Company(company, branch, subjectGroup, Guid.NewGuid().ToString()) +
                $"<Client Number='{number}' Name='Bäckerei Korn' Guid='{client}' Location='Musterstadt'>" +
                $"<Company Guid='{company}'/><Branch Guid='{branch}'/><SubjectGroup Guid='{subjectGroup}'/></Client>");

            string protocol;
            DataTransferResult result = RunTransfer(out protocol, "tool.exe", "/MANDANTEN");

            Assert.Equal(ResultCode.Ok, result.ResultCode);
            var stored = AppComponents.Service<IClientPersistenceService>().GetClientByGuid(new Guid(client));
            Assert.Equal(number, stored.Number);
            Assert.Equal("Bäckerei Korn", stored.Name);
            // The branch name comes through the client's branch GUID from the company's branch
            // Hauptsitz.
            Assert.Equal("Hauptsitz", stored.Branch.Name);
            // The protocol text was read inside RunTransfer; it reports 1 von 1 for the single
            // client of the master data.
            Assert.Contains("1 von 1", protocol);
            // After Terminate the protocol file of an error-free run is gone, which is why
            // RunTransfer reads it before.
            Assert.False(File.Exists(result.ReportPath), "a run without errors keeps no protocol");
        }

        [Fact]
        public void Orders_TransfersTheOrdersWithTheirClients()
        {
            string company = Guid.NewGuid().ToString(), branch = Guid.NewGuid().ToString(), subjectGroup = Guid.NewGuid().ToString(), costCentre = Guid.NewGuid().ToString();
            // The year number starts with 2024 and ends in 4 unique characters, so
            // GetOrderByYearNumber finds only this test's order.
            string client = Guid.NewGuid().ToString(), order = Guid.NewGuid().ToString(), yearNumber = "2024" + AppComponents.Unique(4);
            string structure = $"<Company Guid='{company}'/><Branch Guid='{branch}'/><SubjectGroup Guid='{subjectGroup}'/>";
            // The order refers to its client by GUID; the last assert shows that the stored order
            // points to the client the transfer stored for that GUID.
            AppComponents.MasterData(Company(company, branch, subjectGroup, costCentre) +
                $"<Client Number='{AppComponents.Unique(8)}' Name='Bäckerei Korn' Guid='{client}'>{structure}</Client>" +
                $"<Order YearNumber='{yearNumber}' Name='Jahresabschluss 2024' Guid='{order}'><Client Guid='{client}'/>{structure}<CostCentre Guid='{costCentre}'/></Order>");

            string protocol;
            DataTransferResult result = RunTransfer(out protocol, "tool.exe", "/AUFTRAEGE");

            Assert.Equal(ResultCode.Ok, result.ResultCode);
            IOrder stored = AppComponents.Service<IOrderPersistenceService>().GetOrderByYearNumber(yearNumber);
            Assert.Equal(yearNumber, stored.YearNumber);
            Assert.Equal(AppComponents.Service<IClientPersistenceService>().GetClientByGuid(new Guid(client)).Identifier, stored.Client.Identifier);
        }

        [Fact]
        public void ClientsWithoutGuid_GetTheGuidsOfTheMasterDataSystemFirst_ThenTheTransferUpdatesThem()
        {
            // Clearing GUID_ID_ABGLEICH marks the GUID assignment as not done, so the run assigns
            // GUIDs before it transfers; the last assert shows that the flag is set again
            // afterwards.
            AppComponents.Sql("UPDATE SYS_TORDEREL SET GUID_ID_ABGLEICH = 0");
            var clients = AppComponents.Service<IClientPersistenceService>();
            var existing = DmsServiceProvider.GetDto<IClient>();
            existing.Number = AppComponents.Unique(8);
            existing.Name = "Alter Name";
            // The client is stored with number and name but without a GUID; InsertClient's result
            // carries the identifier that the mapping below uses.
            existing = clients.InsertClient(existing);
            string client = Guid.NewGuid().ToString(), company = Guid.NewGuid().ToString(), branch = Guid.NewGuid().ToString();
            // The mapping ties the DMS identifier of the existing client to the master data's
            // GUID; the master data's client has the same number and a new name.
            AppComponents.MasterData(
                $"<GuidIdMapping System='Sdv' Id='{existing.Identifier}' Guid='{client}'/>" +
                $"<Company Number='{AppComponents.Unique(4)}' Name='Kanzlei Test' Guid='{company}'><Branches><Branch Number='1' Name='Hauptsitz' Guid='{branch}'/></Branches></Company>" +
                $"<Client Number='{existing.Number}' Name='Neuer Name' Guid='{client}'><Company Guid='{company}'/><Branch Guid='{branch}'/><SubjectGroup/></Client>");

            string protocol;
            DataTransferResult result = RunTransfer(out protocol, "tool.exe", "/MANDANTEN");

            Assert.Equal(ResultCode.Ok, result.GuidIdAssignmentResult.ResultCode);
            Assert.Equal(ResultCode.Ok, result.ResultCode);
            IClient updated = clients.GetClientByGuid(new Guid(client));
            // Same identifier with the new name: the existing row was updated and no second client
            // was inserted.
            Assert.Equal(existing.Identifier, updated.Identifier);
            Assert.Equal("Neuer Name", updated.Name);
            Assert.True(AppComponents.Service<IConfigurationService>().GetSysTorderel().GuidIdMapping);
        }

        /// <summary>
        /// During the run the level is the more detailed of the current level and the setup's:
        /// Debug against a Warning setup stays Debug, Warning against an Info setup becomes Info;
        /// the reset gives back the current level.
        /// </summary>
        [Theory]
        [InlineData(Level.Debug, Level.Warning, Level.Debug)]
        [InlineData(Level.Warning, Level.Info, Level.Info)]
        public void TraceManager_RaisesTheTraceLevelToTheMoreDetailedOfTracerAndSetup_AndResetsIt(Level current, Level setup, Level during)
        {
            // The setup file goes into the plug-in's configuration folder below the run's settings
            // folder, which the trace manager reads TraceLevel from.
            string folder = Directory.CreateDirectory(Path.Combine(AppComponents.Settings, "Configuration", "Torderel.PeldeRel.AppComponents.MasterDataTransfer.PlugIn")).FullName;
            File.WriteAllText(Path.Combine(folder, "TraceManagerSetup.xml"), $"<TraceManager TracingEnabled='true' TraceLevel='{setup}'/>");
            // The global tracer level is saved here and restored in the finally, where the setup
            // file is also deleted, so later tests see neither.
            Level before = Tracer.TraceManager.TraceLevel;
            Tracer.TraceManager.TraceLevel = current;
            try
            {
                var traceManager = new TransferTraceManager(AppComponents.RootWorkItem);
                traceManager.ActivateDflTracing();
                Assert.Equal(during, Tracer.TraceManager.TraceLevel);
                traceManager.ResetDflTracing();
                Assert.Equal(current, Tracer.TraceManager.TraceLevel);
            }
            finally
            {
                File.Delete(Path.Combine(folder, "TraceManagerSetup.xml"));
                Tracer.TraceManager.TraceLevel = before;
            }
        }

        [Fact]
        public void InstallScenarioOfTheDmsServer_RefusesTheTransfer_WithItsMessage()
        {
            // Replaces the InstallScenario row with 6, a scenario under which the check refuses
            // the run; deleting first keeps a single row.
            AppComponents.Sql("DELETE FROM u_dms_eigenschaften WHERE eigenschaft = 'InstallScenario'");
            AppComponents.Sql("INSERT INTO u_dms_eigenschaften (eigenschaft, wert) VALUES ('InstallScenario', '6')");
            string client = Guid.NewGuid().ToString();
            AppComponents.MasterData($"<Client Number='{AppComponents.Unique(8)}' Name='Bäckerei Korn' Guid='{client}'/>");

            string protocol;
            DataTransferResult result = RunTransfer(out protocol, "tool.exe", "/MANDANTEN");

            // The refusal shows in the transfer-allowed result, in the protocol and as the last
            // message shown under key DMS90008, and the master data's client is not stored.
            Assert.Equal(ResultCode.Error, result.TransferAllowedResult.ResultCode);
            Assert.Contains("DMS90008", protocol);
            Assert.Equal("DMS90008", AppComponents.Messages.Shown.Last().Key);
            Assert.Null(AppComponents.Service<IClientPersistenceService>().GetClientByGuid(new Guid(client)));
        }
    }
}
