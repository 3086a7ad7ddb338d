/*
 * The configuration tool's access to the DMS database: statements with their parameters on the
 * connection (and transaction) of the shared data layer's connection manager, giving the rows as
 * name/value dictionaries, one value, or the number of rows changed.
 */
namespace PeldeRel.Configuration.Data.Core
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using Torderel.Framework.WorkItemModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

    internal sealed class DmsDatabase
    {
        private readonly WorkItem workItem;

        public DmsDatabase(WorkItem workItem)
        {
            this.workItem = workItem;
        }

        /// <summary>
        /// Reads every row into a dictionary keyed by column name with case ignored, so row["id"]
        /// and row["ID"] find the same value; database nulls become null, and a repeated column
        /// name keeps the last value.
        /// </summary>
        public IList<IDictionary<string, object>> Rows(string statement, params object[] namesAndValues)
        {
            var rows = new List<IDictionary<string, object>>();
            Run(statement, namesAndValues, command =>
            {
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        for (int column = 0; column < reader.FieldCount; column++)
                            row[reader.GetName(column)] = reader.IsDBNull(column) ? null : reader.GetValue(column);
                        rows.Add(row);
                    }
                }
                // Rows fills its own list inside the callback, so what the callback returns is not
                // used.
                return null;
            });
            return rows;
        }

        public object Value(string statement, params object[] namesAndValues)
        {
            object value = Run(statement, namesAndValues, command => command.ExecuteScalar());
            // ExecuteScalar gives null when there is no row and DBNull.Value for a null column;
            // both come back as null.
            return value == DBNull.Value ? null : value;
        }

        public int Execute(string statement, params object[] namesAndValues)
        {
            // ExecuteNonQuery returns the number of rows affected, or -1 for statements that
            // report none.
            return (int)Run(statement, namesAndValues, command => command.ExecuteNonQuery());
        }

        private object Run(string statement, object[] namesAndValues, Func<SqlCommand, object> call)
        {
            // Each call takes a handler from the shared connection manager and disposes it at the
            // end; the command runs on that handler's connection and transaction.
            using (IConnectionHandler handler = workItem.Services.Get<IDmsDataModelConnectionManager>(true).GetConnectionHandler())
            using (var command = new SqlCommand(statement, handler.SqlConnection, handler.SqlTransaction))
            {
                // namesAndValues alternates names and values: ("@id", 5, "@name", null) adds @id =
                // 5 and @name = DBNull, and a trailing name without a value is skipped.
                for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
                    command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1] ?? DBNull.Value);
                return call(command);
            }
        }
    }
}
