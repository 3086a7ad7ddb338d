/*
 * Stand-in for the configuration database of this installation. The installed components are those
 * listed in the settings file that the environment variable PELDEREL_CONFIGDB names, else
 * DmsConfigDb.xml beside the program: <Component Id="..." [Version="..."] .../> elements; a
 * component without Version is there in every version.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Torderel.ConfigDB
{
    public class ConfigDatabase
    {
        /// <summary>The component in the version, or null when it is not installed.</summary>
        public ConfigComponent GetComponent(string id, string version)
        {
            string file = Environment.GetEnvironmentVariable("PELDEREL_CONFIGDB") is string name && name.Length > 0
                ? name
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DmsConfigDb.xml");
            if (!File.Exists(file))
                return null;
            bool listed = XDocument.Load(file).Root.Elements("Component").Any(component =>
                string.Equals((string)component.Attribute("Id"), id, StringComparison.OrdinalIgnoreCase) &&
                ((string)component.Attribute("Version") == null || (string)component.Attribute("Version") == version));
            return listed ? new ConfigComponent(id, version) : null;
        }
    }
}
