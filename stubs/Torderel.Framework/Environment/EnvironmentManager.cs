/*
 * Stand-in implementation of the host framework's environment manager (see IEnvironmentManager),
 * registered as a service of the root work item. The installed components come from the
 * stand-in's settings file on every call: the file named by the variable
 * TORDEREL_INSTALLED_COMPONENTS, else InstalledComponents.ini beside this assembly. Each section
 * "[id]" is an installed component; its lines "Name=path" are its active data paths (ProgPathLocal:
 * its program folder, CompVersion: its version). Lines
 * starting with # or ; are comments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.Environment
{
    [Service(typeof(IEnvironmentManager))]
    public sealed class EnvironmentManager : IEnvironmentManager
    {
        public static string SettingsFile =>
            System.Environment.GetEnvironmentVariable("TORDEREL_INSTALLED_COMPONENTS") is string file && file.Length > 0
                ? file
                : Path.Combine(Path.GetDirectoryName(typeof(EnvironmentManager).Assembly.Location) ?? string.Empty, "InstalledComponents.ini");

        public IComponent GetComponent(string componentId)
        {
            Dictionary<string, string> paths = null;
            foreach (var raw in File.ReadAllLines(SettingsFile))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#") || line.StartsWith(";"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    if (paths != null)
                        break;
                    if (string.Equals(line.Substring(1, line.Length - 2).Trim(), componentId, StringComparison.OrdinalIgnoreCase))
                        paths = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                }
                else if (paths != null && line.Contains("="))
                {
                    var pair = line.Split(new[] { '=' }, 2);
                    paths[pair[0].Trim()] = pair[1].Trim();
                }
            }
            return paths == null ? null : new Component(paths);
        }

        private sealed class Component : IComponent
        {
            private readonly IDictionary<string, string> paths;

            public Component(IDictionary<string, string> paths)
            {
                this.paths = paths;
            }

            public bool IsSuccessfullyInstalled()
            {
                return true;
            }

            public string ProgPathLocal => GetActiveDataPath("ProgPathLocal");

            public string ActiveDataPathData => GetActiveDataPath("Data");

            public string CompVersion => GetActiveDataPath("CompVersion");

            public string GetActiveDataPath(string name)
            {
                return paths.TryGetValue(name, out var path) ? path : string.Empty;
            }
        }
    }
}
