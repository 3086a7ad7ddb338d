/*
 * Stand-in for the archive server's administration object (ProgID SAPERION.Core): the server of
 * the settings (Server element: Name, Password, MediaDirectory, Protocols), connecting to it by
 * name and password and changing its password. The server's storage hardware (drives and their
 * media, caches, server and global pools) is not rebuilt: it has none.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Saperion
{
    [ProgId("SAPERION.Core")]
    public sealed class Core
    {
        public Core()
        {
            DefaultServer = Attribute("Name");
            MediaDirectory = Attribute("MediaDirectory");
            Protocols = Attribute("Protocols");
        }

        public string DefaultServer { get; set; }

        public string MediaDirectory { get; set; }

        public string Protocols { get; set; }

        public bool ServerProblems => false;

        public bool Connected { get; private set; }

        public bool Connect() => Connect(DefaultServer);

        public bool Connect(string serverName) => Connect(serverName, string.Empty);

        public bool Connect(string serverName, string password)
        {
            Connected = string.Equals(serverName, Attribute("Name"), StringComparison.OrdinalIgnoreCase)
                        && string.Equals(password ?? string.Empty, Attribute("Password"), StringComparison.Ordinal);
            return Connected;
        }

        public bool SetPassword(string oldPwd, string newPwd)
        {
            if (!Connected || !string.Equals(oldPwd ?? string.Empty, Attribute("Password"), StringComparison.Ordinal))
                return false;
            Server.SetAttributeValue("Password", newPwd);
            Settings.Save();
            return true;
        }

        public bool Shutdown()
        {
            Connected = false;
            return true;
        }

        /// <summary>The drives, or the drive of this name; the server has none.</summary>
        [IndexerName("Drives")]
        public object this[params string[] driveName] => driveName.Length == 0 ? Empty : null;

        public Collection Caches => Empty;

        public Collection ServerPools => Empty;

        public Collection GlobalPools => Empty;

        private static Collection Empty => new Collection(() => new object[0]);

        private static XElement Server => Settings.List("Server");

        private static string Attribute(string name) => (string)Server.Attribute(name) ?? string.Empty;
    }
}
