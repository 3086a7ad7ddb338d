/*
 * Stand-in for SQL Server: the replacement of the DMS database server. It listens on 127.0.0.1 at
 * the port of its settings file, speaks the TDS protocol as far as SqlClient under Mono needs it,
 * and hands the work on to PostgreSQL: T-SQL batches and sp_executesql calls are parsed with
 * ScriptDom and run there. At its first start on an empty PostgreSQL database it creates the DMS
 * database's schema from the SQL files of the settings (Database/ of the main code).
 * Usage: Torderel.SqlServerReplacement [settings file]
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Torderel.SqlServerReplacement
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var settingsPath = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "replacement.settings.json");
            var settings = ReplacementSettings.Load(settingsPath);
            DatabaseSetup.Prepare(settings);

            var listener = new TcpListener(IPAddress.Loopback, settings.Port);
            listener.Start();
            Console.WriteLine("SQL Server replacement listening on 127.0.0.1:" + settings.Port);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var session = new TdsSession(client, settings);
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }
}
