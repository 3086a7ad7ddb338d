/*
 * Stand-in for the archive client (its automation objects): the settings of the stand-in, read
 * from the XML file that the environment variable SAPERION_SETTINGS names, else from
 * Saperion.settings.xml beside this assembly. They hold the folders (mask definitions, the
 * client's cache of system files, documents, INI files), the server, the tables with their index
 * fields, and the users, groups, roles, profiles and access control lists, which the
 * administration calls change and write back. A folder may start with ~ (the home folder) or
 * %APPDATA% (the roaming application-data folder); a relative one lies beside the settings file.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Saperion
{
    internal static class Settings
    {
        private static readonly object SyncRoot = new object();
        private static XDocument document;
        private static string file;

        public static XElement Root
        {
            get
            {
                lock (SyncRoot)
                {
                    var name = Environment.GetEnvironmentVariable("SAPERION_SETTINGS");
                    if (string.IsNullOrEmpty(name))
                        name = Path.Combine(Path.GetDirectoryName(typeof(Settings).Assembly.Location), "Saperion.settings.xml");
                    if (document == null || file != name)
                    {
                        document = XDocument.Load(name);
                        file = name;
                    }
                    return document.Root;
                }
            }
        }

        /// <summary>The folder of the settings' Folders element under this name, made when missing.</summary>
        public static string Folder(string name)
        {
            var path = (string)Root.Element("Folders")?.Attribute(name) ?? name;
            if (path.StartsWith("~"))
                path = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + path.Substring(1);
            path = path.Replace("%APPDATA%", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            path = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file)), path);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>The element of the list (Users, Groups, Roles, Profiles, ACLs, Databases) made when missing.</summary>
        public static XElement List(string list)
        {
            var element = Root.Element(list);
            if (element == null)
                Root.Add(element = new XElement(list));
            return element;
        }

        /// <summary>The entry of the list with this name, in any case; null when there is none.</summary>
        public static XElement Find(string list, string name)
        {
            return List(list).Elements().FirstOrDefault(e => string.Equals((string)e.Attribute("Name"), name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The definition of a table; a name with the tenant suffix of the session ("_" and the
        /// tenant number in hex) finds the table without it.
        /// </summary>
        public static XElement Database(string name)
        {
            var database = Find("Databases", name);
            var suffix = Session.Current?.TenantSuffix;
            if (database == null && !string.IsNullOrEmpty(suffix) && name != null && name.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
                database = Find("Databases", name.Substring(0, name.Length - suffix.Length));
            return database;
        }

        public static void Save()
        {
            lock (SyncRoot)
                document.Save(file);
        }
    }
}
