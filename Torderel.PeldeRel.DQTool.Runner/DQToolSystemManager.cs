/*
 * The runner's system manager (IDQToolSystemManager) for the plug-ins: which tables the DMS
 * database holds, asked of the database through the work item's connection manager; the database
 * kind, SQL Server as the connection is a SQL Server connection; and the installed master-data
 * programs from the runner's settings. It also tells the runner the highest document number of an
 * archive table, where package-wise checks end.
 */
using System;
using System.Data.SqlClient;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.DQTool.Runner
{
    public sealed class DQToolSystemManager : IDQToolSystemManager
    {
        private readonly WorkItem workItem;

        public DQToolSystemManager(WorkItem workItem)
        {
            this.workItem = workItem;
        }

        public bool ExistsTable(string tableName)
        {
            return !(Scalar("SELECT OBJECT_ID(@tableName)", tableName) is DBNull);
        }

        public PlugInDatabaseType GetDatabaseType()
        {
            return PlugInDatabaseType.SqlServer;
        }

        public bool IsEoComfortInstalled()
        {
            return RunnerSettings.IsSet("EoComfortInstalled");
        }

        public bool IsPhantasyInstalled()
        {
            return RunnerSettings.IsSet("PhantasyInstalled");
        }

        /// <summary>The highest DOKU_NR (BELEG_NR in I_BELEG) of the table, 0 when it holds none.</summary>
        public int GetHighestDocumentNumber(string archive)
        {
            string column = archive == "I_BELEG" ? "BELEG_NR" : "DOKU_NR";
            return Convert.ToInt32(Scalar("SELECT ISNULL(MAX(" + column + "), 0) FROM " + archive, null));
        }

        private object Scalar(string sql, string tableName)
        {
            var handler = workItem.Services.Get<IDmsDataModelConnectionManager>(true).GetConnectionHandler();
            using (var command = new SqlCommand(sql, handler.SqlConnection, handler.SqlTransaction))
            {
                if (tableName != null)
                    command.Parameters.AddWithValue("@tableName", tableName);
                return command.ExecuteScalar();
            }
        }
    }
}
