/*
 * The master-data transfer through the orchestrator work item, as the tool's wizard hands it the
 * options of the command line: companies and clients of the master-data system into the DMS
 * database, with the transfer protocol; the environment checks that refuse a run.
 */
using System;
using System.IO;
using System.Text;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Xunit;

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
            var options = AppComponents.Service<ICommandLineManager>().CreateDataTransferOptions(commandLine);
            var orchestrator = AppComponents.Service<IWorkItemManager>().GetWorkItem<IMasterDataTransferOrchestratorWorkItem>(AppComponents.RootWorkItem);
            try
            {
                DataTransferResult result = orchestrator.RunMasterDataMasterDataTransfer(options);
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

        [Fact]
        public void Clients_TransfersTheClientsOfTheMasterDataSystem_AndWritesTheProtocol()
        {
            string company = Guid.NewGuid().ToString(), branch = Guid.NewGuid().ToString(), subjectGroup = Guid.NewGuid().ToString();
            string client = Guid.NewGuid().ToString(), number = AppComponents.Unique(8);
            AppComponents.MasterData(
                $"<Company Number='{AppComponents.Unique(4)}' Name='Kanzlei Test' Guid='{company}'>" +
                $"<Branches><Branch Number='1' Name='Hauptsitz' Guid='{branch}'/></Branches>" +
                $"<SubjectGroups><SubjectGroup Number='1' Name='Steuern' Guid='{subjectGroup}'/></SubjectGroups></Company>" +
                $"<Client Number='{number}' Name='Bäckerei Korn' Guid='{client}' Location='Musterstadt'>" +
                $"<Company Guid='{company}'/><Branch Guid='{branch}'/><SubjectGroup Guid='{subjectGroup}'/></Client>");

            string protocol;
            DataTransferResult result = RunTransfer(out protocol, "tool.exe", "/MANDANTEN");

            Assert.Equal(ResultCode.Ok, result.ResultCode);
            var stored = AppComponents.Service<IClientPersistenceService>().GetClientByGuid(new Guid(client));
            Assert.Equal(number, stored.Number);
            Assert.Equal("Bäckerei Korn", stored.Name);
            Assert.Equal("Hauptsitz", stored.Branch.Name);
            Assert.Contains("1 von 1", protocol);
            Assert.False(File.Exists(result.ReportPath), "a run without errors keeps no protocol");
        }
    }
}
