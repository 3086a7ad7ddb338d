/*
 * A scratch machine for Register.exe: a home folder whose Mono registry holds the current user's
 * keys and a machine registry folder (MONO_REGISTRY_PATH) for HKCR and HKLM. Keys are written and
 * read as Mono stores them, one folder per key with its values in values.xml. Run starts
 * bin/Register.exe with mono on this machine, as a user would, and returns its exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Register.Tests
{
    internal sealed class RegisterMachine : IDisposable
    {
        public RegisterMachine()
        {
            Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            Home = Path.Combine(Root, "home");
        }

        public string Root { get; }

        public string Home { get; }

        /// <summary>
        /// Creates the key, e.g. @"HKCR\ODMA32\PELDEREL\ACTIVE", with one string value if named.
        /// </summary>
        public void SetKey(string key, string name = null, string value = null)
        {
            var folder = Directory.CreateDirectory(KeyFolder(key)).FullName;
            if (name != null)
                new XElement("values", new XElement("value", new XAttribute("name", name), new XAttribute("type", "string"), value))
                    .Save(Path.Combine(folder, "values.xml"));
        }

        public bool HasKey(string key) => Directory.Exists(KeyFolder(key));

        public string GetValue(string key, string name)
        {
            var values = Path.Combine(KeyFolder(key), "values.xml");
            return File.Exists(values)
                ? XDocument.Load(values).Root.Elements("value").Where(v => (string)v.Attribute("name") == name).Select(v => v.Value).FirstOrDefault()
                : null;
        }

        /// <summary>
        /// Writes a file below the home folder and returns its full path.
        /// </summary>
        public string WriteFile(string path, string text, DateTime? lastWrite = null)
        {
            var file = Path.Combine(Home, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
            File.SetLastWriteTime(file, lastWrite ?? DateTime.Now);
            return file;
        }

        public int Run(string argument, string configDb = null)
        {
            var exe = Path.Combine(Path.GetDirectoryName(typeof(RegisterMachine).Assembly.Location), "Register.exe");
            var start = new ProcessStartInfo("mono", $"\"{exe}\" {argument}") { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["HOME"] = Home;
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Root, "machine");
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            if (configDb != null)
                start.EnvironmentVariables["PELDEREL_CONFIGDB"] = configDb;
            using (var process = Process.Start(start))
            {
                process.StandardOutput.ReadToEnd();
                if (!process.WaitForExit(60000))
                    process.Kill();
                return process.ExitCode;
            }
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }

        private string KeyFolder(string key)
        {
            var parts = key.Split('\\');
            var hive = parts[0] == "HKCU" ? Path.Combine(Home, ".mono", "registry", "CurrentUser")
                     : Path.Combine(Root, "machine", parts[0] == "HKCR" ? "ClassesRoot" : "LocalMachine");
            return Path.Combine(new[] { hive }.Concat(parts.Skip(1).Select(p => p.ToLowerInvariant())).ToArray());
        }
    }
}
