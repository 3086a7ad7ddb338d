/*
 * Stand-in for the archive client: its INI files in the INI folder of the settings (Folders/@Ini):
 * the user's own, <user>.ini (type 0), and the machine's, local.ini (type 1). Reading looks in the
 * user's file first, then in the machine's.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Saperion
{
    internal static class IniFile
    {
        public static string Read(string section, string key)
        {
            return new[] { 0, 1 }.Select(type => Read(Path(type), section, key)).FirstOrDefault(v => v != null);
        }

        public static void Write(string section, string key, string value, int type)
        {
            var file = Path(type);
            var lines = File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
            var start = lines.FindIndex(l => IsSection(l, section));
            if (start < 0)
            {
                lines.Add("[" + section + "]");
                start = lines.Count - 1;
            }
            var end = lines.FindIndex(start + 1, l => l.TrimStart().StartsWith("["));
            if (end < 0)
                end = lines.Count;
            var index = lines.FindIndex(start + 1, end - start - 1, l => IsKey(l, key));
            if (index < 0)
                lines.Insert(end, key + "=" + value);
            else
                lines[index] = key + "=" + value;
            File.WriteAllLines(file, lines);
        }

        private static string Read(string file, string section, string key)
        {
            if (!File.Exists(file))
                return null;
            var inSection = false;
            foreach (var line in File.ReadAllLines(file))
            {
                if (line.TrimStart().StartsWith("["))
                    inSection = IsSection(line, section);
                else if (inSection && IsKey(line, key))
                    return line.Substring(line.IndexOf('=') + 1).Trim();
            }
            return null;
        }

        private static string Path(int type)
        {
            var name = type == 1 ? "local" : Session.Current?.UserName ?? "default";
            return System.IO.Path.Combine(Settings.Folder("Ini"), name + ".ini");
        }

        private static bool IsSection(string line, string section)
        {
            return string.Equals(line.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsKey(string line, string key)
        {
            var equals = line.IndexOf('=');
            return equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase);
        }
    }
}
