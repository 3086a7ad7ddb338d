/*
 * The DMS database of a test: a connection to the database of the runner's settings with a
 * transaction that the test's rows and the plug-ins' queries run in, rolled back at the end. It is
 * the connection manager that the test hands the plug-ins in place of the runner's; what they
 * begin, commit or roll back stays within the test's transaction.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using Torderel.PeldeRel.DQTool.Runner;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.DQTool.Runner.Tests
{
    internal sealed class TestDatabase : IDmsDataModelConnectionManager, IConnectionHandler, IDisposable
    {
        public static string ConnectionString => ConfigurationManager.OpenExeConfiguration(typeof(DQToolRunner).Assembly.Location)
                                                                     .ConnectionStrings.ConnectionStrings["DmsDb"].ConnectionString;

        public TestDatabase()
        {
            SqlConnection = new SqlConnection(ConnectionString);
            SqlConnection.Open();
            SqlTransaction = SqlConnection.BeginTransaction();
        }

        public SqlConnection SqlConnection { get; }

        public SqlTransaction SqlTransaction { get; }

        public IConnectionHandler GetConnectionHandler()
        {
            return this;
        }

        public void BeginTransaction()
        {
        }

        public void CommitTransaction()
        {
        }

        public void RollbackTransaction()
        {
        }

        /// <summary>Runs the statement with the parameters given as name, value, name, value ...</summary>
        public void Execute(string sql, params object[] namesAndValues)
        {
            using (var command = new SqlCommand(sql, SqlConnection, SqlTransaction))
            {
                for (int i = 0; i < namesAndValues.Length; i += 2)
                    command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1] ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        public void InsertArchive(int sysId, int number, string uniqueId, string subject = "Bescheid", string state = null,
            string clientId = "MD00000001", string clientNumber = "10001", string remark = null)
        {
            Execute("INSERT INTO I_ARCHIV (XXSYSID, XHDOC, DOKU_NR, UNIQUE_DOK_ID, BETREFF, BEMERKUNG, DOKU_STATUS, MANDANT_ID, MANDANT_NR, MANDANT_BEZ, SYSINDEXSTATE) " +
                    "VALUES (@id, @xhdoc, @nr, @uid, @subject, @remark, @state, @clientId, @clientNr, 'Beispiel GmbH', 0)",
                "@id", sysId, "@xhdoc", "XH" + sysId, "@nr", number, "@uid", uniqueId, "@subject", subject, "@remark", remark,
                "@state", state, "@clientId", clientId, "@clientNr", clientNumber);
        }

        public void InsertReceipt(int sysId, int number, string bookingText = "Miete", string clientId = "MD00000001", string clientNumber = "10001")
        {
            Execute("INSERT INTO I_BELEG (XXSYSID, XHDOC, BELEG_NR, UNIQUE_DOK_ID, BUCHUNGSTEXT, MANDANT_ID, MANDANT_NR, MANDANT_BEZ, SYSINDEXSTATE) " +
                    "VALUES (@id, @xhdoc, @nr, @uid, @text, @clientId, @clientNr, 'Alt AG', 0)",
                "@id", sysId, "@xhdoc", "XH" + sysId, "@nr", number, "@uid", Guid.NewGuid().ToString().ToUpperInvariant(), "@text", bookingText,
                "@clientId", clientId, "@clientNr", clientNumber);
        }

        public void Dispose()
        {
            SqlTransaction.Rollback();
            SqlConnection.Dispose();
        }
    }
}
