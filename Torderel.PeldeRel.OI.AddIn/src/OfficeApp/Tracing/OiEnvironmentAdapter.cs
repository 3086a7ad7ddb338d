/*
 * The add-in's environment tracer: every line the recorder writes while the add-in is connected
 * is appended to DMSOiAddIn.log in the user log folder of the office integration component
 * (K0000180) that DmsConfigDb names, which the add-ins of several Office applications share.
 * Disposing it closes the log; later lines are dropped.
 */
using System;
using System.IO;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.EnvironmentTracing;

namespace Torderel.PeldeRel.OI.AddIn.OfficeApp.Tracing
{
    internal sealed class OiEnvironmentAdapter : IEnvironmentTraceAdapter, IDisposable
    {
        public const string LogFileName = "DMSOiAddIn.log";

        private readonly object syncRoot = new object();
        private StreamWriter writer;

        public OiEnvironmentAdapter()
        {
            var folder = DmsConfigDb.GetComponentUserLogPath(DmsComponentId.Oi3.ToString());
            Directory.CreateDirectory(folder);
            writer = new StreamWriter(new FileStream(Path.Combine(folder, LogFileName), FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
        }

        public void Write(string environment, string line)
        {
            lock (syncRoot)
            {
                writer?.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, environment, line);
            }
        }

        public void Dispose()
        {
            lock (syncRoot)
            {
                writer?.Dispose();
                writer = null;
            }
        }
    }
}
