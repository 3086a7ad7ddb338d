/*
 * Stand-in for SQL Server (part of the SQL Server replacement): the tables, views and columns of
 * the DMS database as PostgreSQL holds them, read once from information_schema. It gives the
 * spelling under which a name was created (SQL Server matches names case-insensitively,
 * PostgreSQL only when quoted alike) and the SQL Server type of a column.
 */
using System;
using System.Collections.Generic;
using Npgsql;

namespace Torderel.SqlServerReplacement
{
    public sealed class Catalog
    {
        private readonly Dictionary<string, List<TableName>> _tables = new Dictionary<string, List<TableName>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> _names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, SqlType> _columnTypes = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);

        public sealed class TableName
        {
            public string Schema { get; set; }
            public string Name { get; set; }
        }

        public static Catalog Load(NpgsqlConnection connection)
        {
            var catalog = new Catalog();
            // The catalog is read once and is then kept for every executor of the process, so
            // tables or columns created later are unknown to it; SQL Server sees them at once.
            const string sql = "SELECT table_schema, table_name, column_name, data_type, character_maximum_length, numeric_precision, numeric_scale "
                + "FROM information_schema.columns WHERE table_schema IN ('dbo', 'torderel', 'sys') ORDER BY table_schema = 'dbo' DESC";
            using (var command = new NpgsqlCommand(sql, connection))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var schema = reader.GetString(0);
                    var table = reader.GetString(1);
                    var column = reader.GetString(2);
                    List<TableName> tables;
                    if (!catalog._tables.TryGetValue(table, out tables))
                        catalog._tables[table] = tables = new List<TableName>();
                    if (!tables.Exists(t => t.Schema == schema))
                        tables.Add(new TableName { Schema = schema, Name = table });
                    if (!catalog._names.ContainsKey(table))
                        catalog._names[table] = table;
                    if (!catalog._names.ContainsKey(column))
                        catalog._names[column] = column;
                    var type = ToSqlType(reader.GetString(3), reader.IsDBNull(4) ? 0 : reader.GetInt32(4), reader.IsDBNull(5) ? 0 : reader.GetInt32(5), reader.IsDBNull(6) ? 0 : reader.GetInt32(6));
                    catalog._columnTypes[table + "." + column] = type;
                    if (!catalog._columnTypes.ContainsKey(column))
                        catalog._columnTypes[column] = type;
                }
            }
            return catalog;
        }

        public TableName FindTable(string schema, string table)
        {
            List<TableName> tables;
            if (!_tables.TryGetValue(table, out tables))
                return null;
            return tables.Find(t => schema == null || string.Equals(t.Schema, schema, StringComparison.OrdinalIgnoreCase));
        }

        public string CanonicalName(string name)
        {
            string canonical;
            return _names.TryGetValue(name, out canonical) ? canonical : null;
        }

        public SqlType ColumnType(string table, string column)
        {
            SqlType type;
            if (table != null && _columnTypes.TryGetValue(table + "." + column, out type))
                return type;
            // When the column is not found under its table, the type comes from another table's
            // column of the same name, with dbo tables read first; SQL Server reports the column's
            // own type.
            return _columnTypes.TryGetValue(column, out type) ? type : null;
        }

        private static SqlType ToSqlType(string dataType, int length, int precision, int scale)
        {
            switch (dataType)
            {
                case "character varying":
                case "character": return new SqlType(SqlTypeKind.String, length > 0 ? length : -1);
                case "text": return SqlType.NVarCharMax;
                case "numeric": return new SqlType(SqlTypeKind.Decimal, 17, (byte)(precision > 0 ? precision : 38), (byte)scale);
                default: return SqlType.FromPostgres(dataType, null);
            }
        }
    }
}
