/*
 * The programs' protocol: a log a run writes for its user. InitializeProtocol opens a protocol
 * under a name (and subtitle) in a file: the one given, else <name>.log in the user log folder of
 * the component from DmsConfigDb (the DmsClient's when none is given), whose folder is created if
 * missing. It writes a head line with name and subtitle and hands back the protocol's id; the
 * protocol opened last is the current one, which the calls without id write to. Each line is
 * appended with its time, after the preceding empty lines asked for. TerminateProtocol closes the
 * protocol; writes to no open protocol are skipped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    public static class DmsProtocol
    {
        private static readonly object SyncRoot = new object();
        private static readonly Dictionary<Guid, string> Protocols = new Dictionary<Guid, string>();
        private static Guid _current;

        public static Guid InitializeProtocol(string name, string subtitle, string componentId, string protocolFile)
        {
            var file = protocolFile;
            if (string.IsNullOrEmpty(file))
                file = Path.Combine(DmsConfigDb.GetComponentUserLogPath(componentId ?? "DmsClient"), name + ".log");
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            var id = Guid.NewGuid();
            lock (SyncRoot)
            {
                Protocols[id] = file;
                _current = id;
            }
            WriteLine(id, string.IsNullOrEmpty(subtitle) ? name : name + " - " + subtitle, 0);
            return id;
        }

        /// <summary>Where the protocol is written: its folder and file name; null for no open protocol.</summary>
        public static ProtocolStoreInformation GetProtocolStoreInformation(Guid protocolId)
        {
            lock (SyncRoot)
            {
                return Protocols.TryGetValue(protocolId, out var file)
                    ? new ProtocolStoreInformation { Location = Path.GetDirectoryName(file), Name = Path.GetFileName(file) }
                    : null;
            }
        }

        public static void WriteLine(string text, int precedingNewLines = 0)
        {
            WriteLine(_current, text, precedingNewLines);
        }

        public static void WriteLine(Guid protocolId, string text, int precedingNewLines = 0)
        {
            lock (SyncRoot)
            {
                if (!Protocols.TryGetValue(protocolId, out var file))
                    return;
                File.AppendAllText(file, string.Concat(Enumerable.Repeat(Environment.NewLine, Math.Max(precedingNewLines, 0))) +
                    string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, text, Environment.NewLine));
            }
        }

        public static void TerminateProtocol()
        {
            TerminateProtocol(_current);
        }

        public static void TerminateProtocol(Guid protocolId)
        {
            lock (SyncRoot)
            {
                Protocols.Remove(protocolId);
            }
        }
    }
}
