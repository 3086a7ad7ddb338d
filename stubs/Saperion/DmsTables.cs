/*
 * Stand-in for the archive client: the archive's document tables in the DMS database. The archive
 * keeps the index rows of its documents there, where the program reads them (I_ARCHIV, I_BELEG,
 * I_KAMMER ...): the database is the one that the settings name (DmsDatabase/@ConnectionString);
 * with none named, the archive keeps its documents in its own files alone. A table of the
 * database with the columns XXSYSID and XHDOC holds the documents of the archive's table of that
 * name: storing a document writes its row (a new one gets the next XXSYSID of the table) with
 * XHDOC, SYSROWID, SYSINDEXSTATE, SYSTIMESTAMP, SYSMODIFYUSER and each index value whose field is
 * a column of the table, and its access list <TABLE>SysACLUserList: the number 0 (everybody) for
 * a document without an access control list, else the users and groups the list lets read it.
 * Deleting the document deletes them.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;

namespace Saperion
{
    internal static class DmsTables
    {
        private static readonly Dictionary<string, Dictionary<string, Type>> Tables = new Dictionary<string, Dictionary<string, Type>>();

        public static void Write(string table, string hexUid, int rowId, int indexState, string acl, string user, IEnumerable<KeyValuePair<string, string>> values)
        {
            Dictionary<string, Type> columns;
            using (var connection = Open(table, out columns))
            {
                if (connection == null)
                    return;
                var row = values.Where(v => columns.ContainsKey(v.Key)).ToDictionary(v => v.Key, v => Value(columns[v.Key], v.Value), StringComparer.OrdinalIgnoreCase);
                row.Remove("XXSYSID");
                row.Remove("XHDOC");
                row["SYSROWID"] = rowId.ToString(CultureInfo.InvariantCulture);
                row["SYSINDEXSTATE"] = indexState;
                row["SYSTIMESTAMP"] = DateTime.Now;
                row["SYSMODIFYUSER"] = user;
                var names = row.Keys.Where(columns.ContainsKey).ToList();
                var parameters = new List<object> { "@XHDOC", hexUid };
                for (var i = 0; i < names.Count; i++)
                    parameters.AddRange(new[] { "@p" + i, row[names[i]] });
                using (var transaction = connection.BeginTransaction())
                {
                    var id = Command(connection, transaction, "SELECT XXSYSID FROM [dbo].[" + table + "] WHERE XHDOC = @XHDOC", "@XHDOC", hexUid).ExecuteScalar();
                    Command(connection, transaction, id == null || id == DBNull.Value
                        ? "INSERT INTO [dbo].[" + table + "] (XXSYSID, XHDOC" + string.Concat(names.Select(n => ", [" + n + "]")) +
                          ") SELECT ISNULL(MAX(XXSYSID), 0) + 1, @XHDOC" + string.Concat(names.Select((n, i) => ", @p" + i)) + " FROM [dbo].[" + table + "]"
                        : "UPDATE [dbo].[" + table + "] SET " + string.Join(", ", names.Select((n, i) => "[" + n + "] = @p" + i)) + " WHERE XHDOC = @XHDOC",
                        parameters.ToArray()).ExecuteNonQuery();
                    DeleteAccessList(connection, transaction, table, hexUid);
                    foreach (var reader in Readers(acl))
                        Command(connection, transaction, "INSERT INTO [dbo].[" + table + "SysACLUserList] (MULTISYSID, MULTIVAL) SELECT XXSYSID, @MULTIVAL FROM [dbo].[" + table + "] WHERE XHDOC = @XHDOC",
                            "@XHDOC", hexUid, "@MULTIVAL", reader).ExecuteNonQuery();
                    transaction.Commit();
                }
            }
        }

        public static void Delete(string table, string hexUid)
        {
            Dictionary<string, Type> columns;
            using (var connection = Open(table, out columns))
            {
                if (connection == null)
                    return;
                using (var transaction = connection.BeginTransaction())
                {
                    DeleteAccessList(connection, transaction, table, hexUid);
                    Command(connection, transaction, "DELETE FROM [dbo].[" + table + "] WHERE XHDOC = @XHDOC", "@XHDOC", hexUid).ExecuteNonQuery();
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// An open connection to the database of the settings with the columns of the table and their
        /// types, when the database holds the documents of the table; else null.
        /// </summary>
        private static SqlConnection Open(string table, out Dictionary<string, Type> columns)
        {
            var connectionString = (string)Settings.Root.Element("DmsDatabase")?.Attribute("ConnectionString");
            columns = null;
            if (string.IsNullOrEmpty(connectionString))
                return null;
            var connection = new SqlConnection(connectionString);
            connection.Open();
            lock (Tables)
                if (!Tables.TryGetValue(connectionString + "|" + table, out columns))
                {
                    columns = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                    if (Command(connection, null, "SELECT OBJECT_ID(@table)", "@table", "[dbo].[" + table + "]").ExecuteScalar() is int)
                        using (var reader = Command(connection, null, "SELECT * FROM [dbo].[" + table + "] WHERE 1 = 0").ExecuteReader())
                            for (var i = 0; i < reader.FieldCount; i++)
                                columns[reader.GetName(i)] = reader.GetFieldType(i);
                    Tables[connectionString + "|" + table] = columns;
                }
            if (columns.ContainsKey("XXSYSID") && columns.ContainsKey("XHDOC"))
                return connection;
            connection.Dispose();
            return null;
        }

        private static SqlCommand Command(SqlConnection connection, SqlTransaction transaction, string sql, params object[] namesAndValues)
        {
            var command = new SqlCommand(sql, connection, transaction);
            for (var i = 0; i < namesAndValues.Length; i += 2)
                command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1] ?? DBNull.Value);
            return command;
        }

        private static void DeleteAccessList(SqlConnection connection, SqlTransaction transaction, string table, string hexUid)
        {
            Command(connection, transaction, "DELETE FROM [dbo].[" + table + "SysACLUserList] WHERE MULTISYSID IN (SELECT XXSYSID FROM [dbo].[" + table + "] WHERE XHDOC = @XHDOC)",
                "@XHDOC", hexUid).ExecuteNonQuery();
        }

        /// <summary>0 without an access control list, else the numbers of its users and groups with the right R.</summary>
        private static IEnumerable<int> Readers(string acl)
        {
            if (string.IsNullOrEmpty(acl))
                return new[] { 0 };
            var list = Settings.Find("ACLs", acl);
            return list == null ? new int[0] : list.Elements("Member").Select(m => new AclMember(m))
                .Where(m => m.Rights.IndexOf("R", StringComparison.OrdinalIgnoreCase) >= 0).Select(m => m.ID).Distinct().ToList();
        }

        /// <summary>The index value as the column's type; null when it is empty or not of that type.</summary>
        private static object Value(Type type, string value)
        {
            DateTime date;
            if (string.IsNullOrEmpty(value) || type == typeof(string))
                return string.IsNullOrEmpty(value) ? null : value;
            if (type == typeof(DateTime))
                return DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out date) ||
                       DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? (object)date : null;
            try
            {
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                return null;
            }
        }
    }
}
