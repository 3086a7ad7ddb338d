/*
 * The runner's settings, read from its configuration file (Torderel.PeldeRel.DQTool.Runner.exe
 * .config beside the runner) in whichever process asks: the installed master-data programs.
 */
using System;
using System.Configuration;

namespace Torderel.PeldeRel.DQTool.Runner
{
    internal static class RunnerSettings
    {
        private static readonly Lazy<Configuration> Configuration =
            new Lazy<Configuration>(() => ConfigurationManager.OpenExeConfiguration(typeof(RunnerSettings).Assembly.Location));

        public static bool IsSet(string key)
        {
            var setting = Configuration.Value.AppSettings.Settings[key];
            return setting != null && string.Equals(setting.Value, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
