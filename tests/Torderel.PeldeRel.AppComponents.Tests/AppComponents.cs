/*
 * The app components as the program joins them: the shell's workplace loads the shared business
 * and data layers (003, 021), the app components' business, workflow and presentation layers and
 * the master-data system's data providers, once for all tests of the assembly. The settings of a
 * run (installed components and environment, master-data file, dms.ini, the setup of the report
 * list export) are files in a folder of its own;
 * the messages to the user are answered without being shown, also those of the service provider's
 * host services.
 * Sql runs setup statements that the program itself never sends, on the data layer's connection.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using Torderel.Arbeitsplatz.Shell;
using Torderel.Framework.Messages;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.Presentation.WaitDialog;
using Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.WorkItems;
using Torderel.PeldeRel.Shared.Base.Business;
using Torderel.PeldeRel.Shared.Base.Data.DataAccess;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Sdd.DataProvider;

// The layers are driven from one thread at a time, as the workplace drives them.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Torderel.PeldeRel.AppComponents.Tests
{
    internal static class AppComponents
    {
        public static readonly string Settings = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "AppComponents.Tests." + Guid.NewGuid().ToString("N"))).FullName;

        private static readonly Lazy<Workplace> Started = new Lazy<Workplace>(() =>
        {
            Environment.SetEnvironmentVariable("TORDEREL_INSTALLED_COMPONENTS", Write("InstalledComponents.ini", "[K0005000]\n"));
            Environment.SetEnvironmentVariable("TORDEREL_INSTALLED_ENVIRONMENT", Write("InstalledEnvironment.ini", "MasterActiveDMS=DMSPro\nIsCompanyStructures=true\nIsEOComfort=true\n"));
            Environment.SetEnvironmentVariable("PELDEREL_DMS_INI", Write("dms.ini", "[TORDEREL Database]\nDatabase=DMSDB.mdf\n[MultiSelectLog]\nLastPath=" + ExportFolder + "\n"));
            string exportSetup = Path.Combine(Settings, "Configuration", "Torderel.PeldeRel.AppComponents.ReportDialog.PlugIn");
            Directory.CreateDirectory(exportSetup);
            File.WriteAllText(Path.Combine(exportSetup, "DmsReportListExportServiceSetup.xml"),
                "<ExportService Version='1.0'><OpenAfterExport>false</OpenAfterExport><ExportToCsv>true</ExportToCsv><UseDmsIniPath>true</UseDmsIniPath>" +
                "<SkipFolderBrowser>true</SkipFolderBrowser><TimestampFormat>yyyyMMdd_HHmmss</TimestampFormat></ExportService>");
            Environment.SetEnvironmentVariable("TORDEREL_CONFIGURATION", Path.Combine(Settings, "Configuration"));
            Workplace workplace = Workplace.Start(new[]
            {
                typeof(ClientPersistenceService).Assembly, typeof(DmsDataModelAccessService).Assembly, typeof(MasterDataTransferManager).Assembly,
                typeof(MainWorkItem).Assembly, typeof(WaitDialogManager).Assembly, typeof(ClientDataProvider).Assembly
            });
            ((MessageManager)workplace.RootWorkItem.Services.Get<IMessageManager>()).Answer = MessageResult.OK;
            // The services that the program takes from its service provider live in a root of their own.
            ((MessageManager)DmsServiceProvider.GetService<IMessageManager>()).Answer = MessageResult.OK;
            // The installation's system row, which the setup writes.
            using (var handler = workplace.RootWorkItem.Services.Get<IDmsDataModelConnectionManager>(true).GetConnectionHandler())
            using (var command = new SqlCommand("INSERT INTO SYS_TORDEREL (STAMMDATEN, SYSTIMESTAMP, SYSINDEXSTATE) SELECT 'EO Classic', @time, 0 WHERE NOT EXISTS (SELECT * FROM SYS_TORDEREL)", handler.SqlConnection))
            {
                command.Parameters.AddWithValue("@time", DateTime.Now);
                command.ExecuteNonQuery();
            }
            return workplace;
        });

        /// <summary>The messages shown to the user: none is shown, each is answered OK.</summary>
        public static MessageManager Messages => (MessageManager)Service<IMessageManager>();

        /// <summary>Where report lists are exported (the last path of dms.ini; the folder browser is skipped).</summary>
        public static readonly string ExportFolder = Directory.CreateDirectory(Path.Combine(Settings, "Export")).FullName;

        public static WorkItem RootWorkItem => Started.Value.RootWorkItem;

        public static TService Service<TService>()
        {
            return RootWorkItem.Services.Get<TService>(true);
        }

        /// <summary>Writes a settings file of the run and gives its path.</summary>
        public static string Write(string name, string content)
        {
            string path = Path.Combine(Settings, name);
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>The master-data system's records for the run (see the data providers' stand-in).</summary>
        public static void MasterData(string records)
        {
            Environment.SetEnvironmentVariable("TORDEREL_MASTERDATA", Write("MasterData.xml", "<MasterData>" + records + "</MasterData>"));
        }

        public static void Sql(string statement, params object[] namesAndValues)
        {
            using (var handler = Service<IDmsDataModelConnectionManager>().GetConnectionHandler())
            using (var command = new SqlCommand(statement, handler.SqlConnection, handler.SqlTransaction))
            {
                for (var i = 0; i < namesAndValues.Length; i += 2)
                    command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1] ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        public static object Scalar(string statement, params object[] namesAndValues)
        {
            using (var handler = Service<IDmsDataModelConnectionManager>().GetConnectionHandler())
            using (var command = new SqlCommand(statement, handler.SqlConnection, handler.SqlTransaction))
            {
                for (var i = 0; i < namesAndValues.Length; i += 2)
                    command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1] ?? DBNull.Value);
                return command.ExecuteScalar();
            }
        }

        /// <summary>A value no other test run uses, at most the given length.</summary>
        public static string Unique(int length)
        {
            return Guid.NewGuid().ToString("N").ToUpperInvariant().Substring(0, length);
        }
    }
}
