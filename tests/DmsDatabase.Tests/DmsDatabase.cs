/*
 * Connects the tests to the DMS database through SqlClient, as the program's connection handler
 * does: the address and login come from the SQL Server replacement's settings file in the output
 * folder (bin/SqlServerReplacement). Commands get their parameters as the data managers add them
 * (AddWithValue with the column name, null and "" as DBNull).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;

namespace DmsDatabase.Tests
{
    internal static class DmsDatabase
    {
        private static readonly Lazy<string> Settings = new Lazy<string>(() => File.ReadAllText(
            Path.Combine(Path.GetDirectoryName(typeof(DmsDatabase).Assembly.Location), "SqlServerReplacement", "replacement.settings.json")));

        public static SqlConnection Open()
        {
            var port = Regex.Match(Settings.Value, "\"Port\"\\s*:\\s*(\\d+)").Groups[1].Value;
            var login = Regex.Match(Settings.Value, "\"Logins\"\\s*:\\s*\\{\\s*\"([^\"]+)\"\\s*:\\s*\"([^\"]*)\"");
            var connection = new SqlConnection(string.Format("Data Source=127.0.0.1,{0};Initial Catalog=DMSDB;User ID={1};Password={2};MultipleActiveResultSets=true",
                port, login.Groups[1].Value, login.Groups[2].Value));
            connection.Open();
            return connection;
        }

        public static SqlCommand Command(SqlConnection connection, string sql, SqlTransaction transaction = null, params object[] namesAndValues)
        {
            var command = new SqlCommand(sql, connection, transaction);
            for (var i = 0; i < namesAndValues.Length; i += 2)
            {
                var value = namesAndValues[i + 1];
                command.Parameters.AddWithValue((string)namesAndValues[i], value == null || "".Equals(value) ? DBNull.Value : value);
            }
            return command;
        }

        public static int NonQuery(SqlConnection connection, string sql, params object[] namesAndValues)
        {
            using (var command = Command(connection, sql, null, namesAndValues))
                return command.ExecuteNonQuery();
        }

        public static List<Dictionary<string, object>> Rows(SqlConnection connection, string sql, params object[] namesAndValues)
        {
            var rows = new List<Dictionary<string, object>>();
            using (var command = Command(connection, sql, null, namesAndValues))
            using (var reader = command.ExecuteReader())
                while (reader.Read())
                {
                    var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (var i = 0; i < reader.FieldCount; i++)
                        row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    rows.Add(row);
                }
            return rows;
        }

        /// <summary>A value no other test run uses, at most the given length.</summary>
        public static string Unique(int length)
        {
            return Guid.NewGuid().ToString("N").ToUpperInvariant().Substring(0, length);
        }

        /// <summary>A new SYSROWID as the data managers make it.</summary>
        public static string NewSysRowId()
        {
            return Guid.NewGuid().ToString("N").ToUpper().PadRight(44, '0');
        }
    }
}
