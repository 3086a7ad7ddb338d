/*
 * The programs' trace. InitializeTrace(name, component) reads the component's tracing settings,
 * the values Enabled ("True") and Level (Off, Error, Warning, Information or Verbose) of
 * SOFTWARE\CynoTro\Components\<component>\Versions\<version>\Settings\Tracing, from the current
 * user's registry or else from the machine's 32-bit view, taking the highest version there. When
 * tracing is enabled, the lines that the level lets through are appended to <name>.log in the
 * component's user log folder from DmsConfigDb, which is created if missing. A trace that cannot
 * be written is skipped, so tracing never stops the program.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    public static class DmsTracer
    {
        private static readonly object SyncRoot = new object();
        private static readonly SourceSwitch Switch = new SourceSwitch("DmsTracer") { Level = SourceLevels.Off };
        private static string _traceFile;

        public static void InitializeTrace(string traceName, string componentId)
        {
            lock (SyncRoot)
            {
                _traceFile = null;
                Switch.Level = SourceLevels.Off;
                try
                {
                    using (var settings = OpenTracingSettings(Registry.CurrentUser, @"SOFTWARE\CynoTro\Components\" + componentId)
                                          ?? OpenTracingSettings(Registry.LocalMachine, @"SOFTWARE\Wow6432Node\CynoTro\Components\" + componentId))
                    {
                        if (!string.Equals(Convert.ToString(settings?.GetValue("Enabled")), "True", StringComparison.OrdinalIgnoreCase))
                            return;
                        Switch.Level = Enum.TryParse(Convert.ToString(settings.GetValue("Level")), true, out SourceLevels level)
                            ? level
                            : SourceLevels.Error;
                    }

                    var folder = DmsConfigDb.GetComponentUserLogPath(componentId);
                    Directory.CreateDirectory(folder);
                    _traceFile = Path.Combine(folder, traceName + ".log");
                }
                catch (Exception e) when (e is DmsInfrastructureException || e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
                {
                    Switch.Level = SourceLevels.Off;
                }
            }
        }

        public static void TraceInformation(string message)
        {
            Write(TraceEventType.Information, message);
        }

        public static void TraceError(string message)
        {
            Write(TraceEventType.Error, message);
        }

        private static RegistryKey OpenTracingSettings(RegistryKey root, string componentKey)
        {
            using (var versions = root.OpenSubKey(componentKey + @"\Versions"))
            {
                var version = versions?.GetSubKeyNames().OrderBy(v => v, StringComparer.OrdinalIgnoreCase).LastOrDefault();
                return version == null ? null : versions.OpenSubKey(version + @"\Settings\Tracing");
            }
        }

        private static void Write(TraceEventType eventType, string message)
        {
            lock (SyncRoot)
            {
                if (_traceFile == null || !Switch.ShouldTrace(eventType))
                    return;
                try
                {
                    File.AppendAllText(_traceFile, string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1,-11} {2}{3}",
                        DateTime.Now, eventType, message, Environment.NewLine));
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
