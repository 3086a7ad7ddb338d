/*
 * The configuration handler of the DMS client: it reads the INI file named by the environment
 * variable PELDEREL_DMS_INI, else dms.ini in the program's folder, on every call. Sections
 * ("[name]") and keys ("key=value") are found in any case; lines starting with ; or # are comments;
 * values are trimmed. A missing file or key gives the default value. SaveTopic is the key SaveTopic
 * of the section "TORDEREL MaskControlSetting", on for 1 or true.
 */
using System;
using System.IO;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    [DmsService(typeof(IDmsConfigurationHandler))]
    public sealed class DmsConfigurationHandler : IDmsConfigurationHandler
    {
        public const string SettingsFileVariable = "PELDEREL_DMS_INI";

        public static string SettingsFile =>
            Environment.GetEnvironmentVariable(SettingsFileVariable) is string file && file.Length > 0
                ? file
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dms.ini");

        public bool SaveTopic
        {
            get
            {
                var value = GetConfigurationValue("TORDEREL MaskControlSetting", "SaveTopic", "0");
                return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
            }
        }

        public string GetConfigurationValue(string section, string key)
        {
            return GetConfigurationValue(section, key, null);
        }

        public string GetConfigurationValue(string section, string key, string defaultValue)
        {
            if (!File.Exists(SettingsFile))
                return defaultValue;

            bool inSection = false;
            foreach (var raw in File.ReadAllLines(SettingsFile))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                else if (inSection && line.Contains("="))
                {
                    var pair = line.Split(new[] { '=' }, 2);
                    if (string.Equals(pair[0].Trim(), key, StringComparison.OrdinalIgnoreCase))
                        return pair[1].Trim();
                }
            }
            return defaultValue;
        }
    }
}
