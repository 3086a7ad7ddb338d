/*
 * Stand-in for the host framework's connection configuration (Torderel.Framework.Data
 * .ConnectionConfiguration): what a part registers with the connection manager under a key. The
 * connection manager stand-in takes the key and the user name from it; the server, port, database
 * and password come from its settings file.
 */
namespace Torderel.Framework.Data
{
    public sealed class ConnectionConfiguration
    {
        public string Key { get; set; }

        /// <summary>The path of the database file as the program's settings give it.</summary>
        public string DatabasePathName { get; set; }

        public string DatabaseUserName { get; set; }

        public bool CheckDatabaseForDatabaseCheck { get; set; }

        public bool CheckForDatabaseLock { get; set; }

        public int ConApiVersion { get; set; }

        public bool MultipleActiveResultSets { get; set; }

        public DatabaseDefinition DatabaseIsDefinedBy { get; set; }
    }
}
