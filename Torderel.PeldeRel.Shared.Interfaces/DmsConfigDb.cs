/*
 * Answers what the configuration database knows about this installation: which components are
 * installed, each component's program, configuration, user configuration and user log folders,
 * and the system folder. It reads them from the settings file named by the environment variable
 * PELDEREL_CONFIGDB, or else from DmsConfigDb.xml in the program's folder, on every call. In that
 * file, %NAME% stands for the environment variable NAME. A component's user settings come from the
 * current user's registry, under SOFTWARE\CynoTro\Components\<id>\Versions\<version>\Settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    public static class DmsConfigDb
    {
        public const string SettingsFileVariable = "PELDEREL_CONFIGDB";
        public const string SettingsFileName = "DmsConfigDb.xml";

        /// <summary>
        /// True when the settings file lists the component; false also when there is no settings
        /// file.
        /// </summary>
        public static bool IsComponentInstalled(DmsComponentId componentId)
        {
            return File.Exists(SettingsFile) && FindComponent(Load(), componentId.ToString()) != null;
        }

        public static string GetComponentProgPath(string componentId)
        {
            return GetComponentPath(componentId, "ProgPath");
        }

        public static string GetComponentConfigPath(string componentId)
        {
            return GetComponentPath(componentId, "ConfigPath");
        }

        public static string GetComponentUserConfigPath(string componentId)
        {
            return GetComponentPath(componentId, "UserConfigPath");
        }

        public static string GetComponentUserLogPath(string componentId)
        {
            return GetComponentPath(componentId, "UserLogPath");
        }

        public static string GetTorderelSystemPath()
        {
            return Expand((string)Load().Root?.Attribute("SystemPath"));
        }

        /// <summary>
        /// Reads the value name of the component's user settings, in the subkey section of its
        /// Settings key (the key itself when section is empty), converted to T; default(T) when the
        /// value is missing.
        /// </summary>
        public static T GetComponentUserSetting<T>(string componentId, string version, string section, string name)
        {
            var keyName = $@"SOFTWARE\CynoTro\Components\{componentId}\Versions\{version}\Settings";
            if (!string.IsNullOrEmpty(section))
                keyName += @"\" + section;
            using (var key = Registry.CurrentUser.OpenSubKey(keyName))
            {
                var value = key?.GetValue(name);
                if (value == null)
                    return default(T);
                return (T)DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo(value, typeof(T));
            }
        }

        private static string SettingsFile =>
            Environment.GetEnvironmentVariable(SettingsFileVariable) is string file && file.Length > 0
                ? file
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SettingsFileName);

        private static XDocument Load()
        {
            var file = SettingsFile;
            if (!File.Exists(file))
                throw new DmsInfrastructureException($"Configuration database settings not found: {file}");
            return XDocument.Load(file);
        }

        private static XElement FindComponent(XDocument settings, string componentId)
        {
            return settings.Root?.Elements("Component")
                .FirstOrDefault(c => string.Equals((string)c.Attribute("Id"), componentId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The named folder of a listed component, empty when the entry leaves it out.
        /// </summary>
        private static string GetComponentPath(string componentId, string folder)
        {
            var component = FindComponent(Load(), componentId)
                            ?? throw new DmsInfrastructureException($"Component {componentId} is not installed.");
            return Expand((string)component.Attribute(folder));
        }

        private static string Expand(string path)
        {
            return string.IsNullOrEmpty(path) ? string.Empty : Environment.ExpandEnvironmentVariables(path);
        }
    }
}
