/*
 * Stand-in for SQL Server (part of the SQL Server replacement): the settings file
 * replacement.settings.json beside the program: the local port it listens on, the SQL logins it
 * accepts, the PostgreSQL connection that does the work, and the SQL files that create the DMS
 * database's schema in an empty database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Torderel.SqlServerReplacement
{
    public sealed class ReplacementSettings
    {
        public int Port { get; set; }
        public Dictionary<string, string> Logins { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string PostgreSql { get; set; }
        public List<string> SchemaFiles { get; set; } = new List<string>();

        public static ReplacementSettings Load(string path)
        {
            var settings = JsonSerializer.Deserialize<ReplacementSettings>(File.ReadAllText(path));
            settings.Logins = new Dictionary<string, string>(settings.Logins, StringComparer.OrdinalIgnoreCase);
            return settings;
        }
    }
}
