/*
 * The configuration handler of the DMS client: it reads the INI file named by the environment
 * variable PELDEREL_DMS_INI, else dms.ini in the program's folder, on every call. Sections
 * ("[name]") and keys ("key=value") are found in any case; lines starting with ; or # are comments;
 * values are trimmed. A missing file or key gives the default value. SaveTopic is the key SaveTopic
 * of the section "TORDEREL MaskControlSetting", on for 1 or true. SetConfigurationValue writes a
 * key into that file (the one settings file here, whichever kind is asked for): it replaces the
 * key's line, else adds it to its section, else adds the section at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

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

        public void SetConfigurationValue(string section, string key, string value, IniType iniType)
        {
            var lines = File.Exists(SettingsFile) ? new List<string>(File.ReadAllLines(SettingsFile)) : new List<string>();
            int sectionStart = -1, sectionEnd = lines.Count;
            for (int i = 0; i < lines.Count; i++)
            {
                var line = lines[i].Trim();
                if (!line.StartsWith("[") || !line.EndsWith("]"))
                    continue;
                if (sectionStart >= 0)
                {
                    sectionEnd = i;
                    break;
                }
                if (string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                    sectionStart = i;
            }
            var entry = key + "=" + value;
            if (sectionStart < 0)
            {
                lines.Add("[" + section + "]");
                lines.Add(entry);
            }
            else
            {
                int found = -1;
                for (int i = sectionStart + 1; i < sectionEnd && found < 0; i++)
                {
                    var pair = lines[i].Split(new[] { '=' }, 2);
                    if (pair.Length == 2 && string.Equals(pair[0].Trim(), key, StringComparison.OrdinalIgnoreCase))
                        found = i;
                }
                if (found >= 0)
                    lines[found] = entry;
                else
                    lines.Insert(sectionEnd, entry);
            }
            File.WriteAllLines(SettingsFile, lines);
        }
    }
}
