/*
 * Stand-in for the archive client: the session of the process. Login checks the user and the
 * password against the user list of the settings; the tenant (SysClient) is the number the login
 * names, else the user's own. Documents, cursors and masks work in this session and refuse to work
 * without one.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace Saperion
{
    internal sealed class Session
    {
        private Session(XElement user, int sysClient)
        {
            User = user;
            SysClient = sysClient;
        }

        public static Session Current { get; private set; }

        public XElement User { get; }

        public int SysClient { get; }

        public string UserName => (string)User.Attribute("Name");

        /// <summary>"_" and the tenant number in lower-case hex, empty for tenant 0.</summary>
        public string TenantSuffix => SysClient > 0 ? "_" + SysClient.ToString("x") : string.Empty;

        /// <summary>A null password is a login without one, which only a user without a password passes.</summary>
        public static void Login(string user, string password, string client)
        {
            var entry = Settings.Find("Users", user);
            var expected = (string)entry?.Attribute("Password") ?? string.Empty;
            if (entry == null || !string.Equals(expected, password ?? string.Empty, StringComparison.Ordinal))
                throw new UnauthorizedAccessException("Login failed for user '" + user + "'.");
            int sysClient;
            if (!int.TryParse(client, NumberStyles.Integer, CultureInfo.InvariantCulture, out sysClient))
                sysClient = (int?)entry.Attribute("SysClient") ?? 0;
            Current = new Session(entry, sysClient);
        }

        public static void Logout()
        {
            Current = null;
        }

        public static Session Require()
        {
            if (Current == null)
                throw new InvalidOperationException("Not logged in to the archive.");
            return Current;
        }
    }
}
