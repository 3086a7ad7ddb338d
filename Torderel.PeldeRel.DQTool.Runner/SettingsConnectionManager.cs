/*
 * Stand-in for part 021's DmsDataModelConnectionManager until that part is built: the DMS database
 * connection of the runner's settings (DmsDb), opened on first use and kept open, with the one
 * transaction that BeginTransaction starts; disposing the handler rolls back what is left open. The runner hands it to the plug-ins when no loaded assembly registers a connection
 * manager; DmsServiceProvider hands it to the shared layer.
 */
using System.Data;
using System.Data.SqlClient;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.DQTool.Runner
{
    [DmsService(typeof(IDmsDataModelConnectionManager))]
    public sealed class SettingsConnectionManager : IDmsDataModelConnectionManager, IConnectionHandler
    {
        private SqlConnection connection;

        public SqlConnection SqlConnection
        {
            get
            {
                if (connection == null || connection.State != ConnectionState.Open)
                {
                    connection = new SqlConnection(RunnerSettings.DmsDbConnectionString);
                    connection.Open();
                }
                return connection;
            }
        }

        public SqlTransaction SqlTransaction { get; private set; }

        public void BeginTransaction()
        {
            if (SqlTransaction == null)
                SqlTransaction = SqlConnection.BeginTransaction();
        }

        public void CommitTransaction()
        {
            SqlTransaction?.Commit();
            SqlTransaction = null;
        }

        public void RollbackTransaction()
        {
            SqlTransaction?.Rollback();
            SqlTransaction = null;
        }

        public void Dispose()
        {
            RollbackTransaction();
        }

        public IConnectionHandler GetConnectionHandler()
        {
            return this;
        }
    }
}
