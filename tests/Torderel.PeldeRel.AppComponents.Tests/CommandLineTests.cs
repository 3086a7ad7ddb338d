/*
 * The command line of the master-data transfer tool: which lines run unattended, which ask for the
 * help, and the transfer options a line stands for, on an installation with EO comfort whose
 * case files the lawyers' data base would hold (not installed).
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer;
using Xunit;

namespace Torderel.PeldeRel.AppComponents.Tests
{
    public class CommandLineTests : RolledBackTest
    {
        private static ICommandLineManager CommandLine => AppComponents.Service<ICommandLineManager>();

        [Theory]
        [InlineData(false, false, "tool.exe")]
        [InlineData(false, true, "tool.exe", "?")]
        [InlineData(true, false, "tool.exe", "/BATCH", "gesamt")]
        [InlineData(true, false, "tool.exe", "/BATCH", "ALLEAKTIVEN", "2019")]
        [InlineData(false, true, "tool.exe", "/BATCH", "GESAMT2")]
        [InlineData(false, true, "tool.exe", "/BATCH", "ALLEAKTIVEN", "3019")]
        [InlineData(false, true, "tool.exe", "/BATCH", "GESAMT", "2019")]
        [InlineData(true, false, "tool.exe", "/MANDANTEN", "/AUFTRAEGE_GEAENDERT")]
        [InlineData(false, true, "tool.exe", "/MANDANTEN", "/AKTEN")]
        [InlineData(false, true, "tool.exe", "/KUNDEN")]
        public void Lines_RunUnattended_OrAskForTheHelp(bool runBatch, bool showHelp, params string[] commandLine)
        {
            Assert.Equal(runBatch, CommandLine.RunBatch(commandLine));
            Assert.Equal(showHelp, CommandLine.ShowHelp(commandLine));
        }

        [Fact]
        public void ActiveOrdersOfAYear_TransferCompaniesClientsAndTheOrdersOfThatYear()
        {
            DataTransferOptions options = CommandLine.CreateDataTransferOptions(new[] { "tool.exe", "/BATCH", "ALLEAKTIVENAUFTRAEGE", "2019" });

            Assert.True(options.CompaniesAndStructures);
            Assert.True(options.Clients);
            Assert.True(options.Orders);
            Assert.Equal(2019, options.FilterOrders.FilterOrderYear);
            Assert.False(options.CaseFiles);
        }
    }
}
