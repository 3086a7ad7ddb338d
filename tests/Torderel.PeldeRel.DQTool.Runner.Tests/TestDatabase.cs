/*
 * The DMS database of a test, reached as the runner's plug-ins reach it: a connection handler of
 * the data layer's connection manager (part 021) in the runner's root work item, with a transaction
 * begun on it. The data layer shares one connection and one transaction among all handlers of a
 * thread, so the plug-ins' queries and the data layer's reads on the test's thread see the test's
 * rows; the transaction is rolled back at the end, and no row stays in the database.
 */
using System;
using System.Data.SqlClient;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.DQTool.Runner.Tests
{
    internal sealed class TestDatabase : IDisposable
    {
        private readonly IConnectionHandler handler;

        public TestDatabase(DQToolRunner runner)
        {
            handler = runner.RootWorkItem.Services.Get<IDmsDataModelConnectionManager>(true).GetConnectionHandler();
            handler.BeginTransaction();
        }

        /// <summary>Runs the statement with the parameters given as name, value, name, value ...</summary>
        public void Execute(string sql, params object[] namesAndValues)
        {
            using (var command = new SqlCommand(sql, handler.SqlConnection, handler.SqlTransaction))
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

        /// <summary>The handler that began the transaction rolls it back when it is disposed.</summary>
        public void Dispose()
        {
            handler.Dispose();
        }
    }
}
