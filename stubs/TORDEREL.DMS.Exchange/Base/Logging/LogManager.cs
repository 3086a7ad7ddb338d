/*
 * Stand-in for the log of the export engine: every line "time level message [exception]" is
 * appended to TORDEREL/LOG/<program name>.log in the user's local application-data folder.
 */
using System;
using System.IO;
using System.Reflection;

namespace TORDEREL.DMS.Exchange.Base.Logging
{
    public static class LogManager
    {
        private static readonly object sync = new object();

        public static ILogger GetLogger()
        {
            return new FileLogger();
        }

        public static string LogFile
        {
            get
            {
                string name = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TORDEREL", "LOG", name + ".log");
            }
        }

        private sealed class FileLogger : ILogger
        {
            public void Log(LevTypes level, string message)
            {
                Log(level, message, null);
            }

            public void Log(LevTypes level, string message, Exception exception)
            {
                string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}", DateTime.Now, level, message,
                    exception == null ? string.Empty : " " + exception);
                lock (sync)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
                    File.AppendAllText(LogFile, line + Environment.NewLine);
                }
            }
        }
    }
}
