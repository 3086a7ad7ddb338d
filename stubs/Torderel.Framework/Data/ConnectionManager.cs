/*
 * Stand-in implementation of the host framework's connection manager (see IConnectionManager),
 * registered as a service of the root work item. It turns a registered configuration into a
 * SqlConnection whose server, port, database and password come from the stand-in's settings file:
 * the file named by the variable TORDEREL_CONNECTIONS, else Connections.ini beside this assembly.
 * The file holds one section per configuration key, "[key]", with the lines Server=, Port=,
 * Database= and Password=, and optionally User= (else the configuration's user name). Lines
 * starting with # or ; are comments. The settings are read on every Get. A configuration added
 * under a key that is registered already takes its place.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.Data
{
    [Service(typeof(IConnectionManager))]
    public sealed class ConnectionManager : IConnectionManager
    {
        private readonly Dictionary<string, ConnectionConfiguration> configurations = new Dictionary<string, ConnectionConfiguration>();

        public static string SettingsFile =>
            System.Environment.GetEnvironmentVariable("TORDEREL_CONNECTIONS") is string file && file.Length > 0
                ? file
                : Path.Combine(Path.GetDirectoryName(typeof(ConnectionManager).Assembly.Location) ?? string.Empty, "Connections.ini");

        public bool ContainsKey(string key)
        {
            lock (configurations)
                return configurations.ContainsKey(key);
        }

        public void AddNew(ConnectionConfiguration configuration)
        {
            if (configuration == null)
                throw new ArgumentNullException(nameof(configuration));
            lock (configurations)
                configurations[configuration.Key] = configuration;
        }

        public void Remove(string key)
        {
            lock (configurations)
                configurations.Remove(key);
        }

        public ITorderelSqlConnection Get(string key)
        {
            ConnectionConfiguration configuration;
            lock (configurations)
                if (!configurations.TryGetValue(key, out configuration))
                    throw new InvalidOperationException("No connection is registered under the key " + key + ".");

            var settings = ReadSection(key);
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = Setting(settings, key, "Server") + "," + Setting(settings, key, "Port"),
                InitialCatalog = Setting(settings, key, "Database"),
                UserID = settings.TryGetValue("User", out var user) ? user : configuration.DatabaseUserName,
                Password = Setting(settings, key, "Password"),
                MultipleActiveResultSets = configuration.MultipleActiveResultSets
            };
            return new TorderelSqlConnection(new SqlConnection(builder.ConnectionString));
        }

        private static string Setting(IDictionary<string, string> settings, string key, string name)
        {
            if (!settings.TryGetValue(name, out var value))
                throw new InvalidOperationException("The connection settings " + SettingsFile + " give no " + name + " for " + key + ".");
            return value;
        }

        private static IDictionary<string, string> ReadSection(string key)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string section = null;
            foreach (var raw in File.ReadAllLines(SettingsFile))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#") || line.StartsWith(";"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = line.Substring(1, line.Length - 2).Trim();
                else if (string.Equals(section, key, StringComparison.OrdinalIgnoreCase) && line.Contains("="))
                {
                    var pair = line.Split(new[] { '=' }, 2);
                    values[pair[0].Trim()] = pair[1].Trim();
                }
            }
            return values;
        }

        private sealed class TorderelSqlConnection : ITorderelSqlConnection
        {
            public TorderelSqlConnection(SqlConnection connection)
            {
                Connection = connection;
            }

            public SqlConnection Connection { get; }

            public void Dispose()
            {
                Connection.Dispose();
            }
        }
    }
}
