/*
 * The configuration tool's system manager (see ISystemManager): the folders of the installation
 * come from the configuration database (DmsConfigDb): the DMS client's program, configuration and
 * log folders, the components' configuration and program folders; the temp folder is the
 * system's. The broker's settings are the INI file Broker.ini of the system folder. A component
 * counts as installed when the configuration database lists it (an unlisted component has no
 * folders) (an unlisted component has no
 * folders) (OCR K0000155, server version
 * K0000101, document creation K0005100, the master-data system K0005000).
 */
namespace PeldeRel.Configuration.Data.Services
{
    using System;
    using System.IO;
    using System.Linq;
    using PeldeRel.Configuration.Interface.Services;
    using Torderel.Framework.PlugInModel;
    using Torderel.PeldeRel.Shared.Interfaces;

    [Service(typeof(ISystemManager))]
    public class SystemManager : ISystemManager
    {
        public string ReadBrokerIniValue(string section, string key, string defaultValue)
        {
            string file = Path.Combine(DmsConfigDb.GetTorderelSystemPath(), "Broker.ini");
            if (!File.Exists(file))
                return defaultValue;
            bool inSection = false;
            foreach (string line in File.ReadAllLines(file).Select(text => text.Trim()))
            {
                if (line.StartsWith("[", StringComparison.Ordinal))
                    inSection = string.Equals(line, "[" + section + "]", StringComparison.OrdinalIgnoreCase);
                else if (inSection && line.StartsWith(key + "=", StringComparison.OrdinalIgnoreCase))
                    return line.Substring(key.Length + 1).Trim();
            }
            return defaultValue;
        }

        public string ActiveDataPath => Folder(DmsConfigDb.GetComponentConfigPath, DmsComponentId.DmsClient.ToString());

        public string ActiveDatabasePath => Folder(DmsConfigDb.GetComponentConfigPath, DmsComponentId.DmsClient.ToString());

        public string PeldeRelProgramDir => Folder(DmsConfigDb.GetComponentProgPath, DmsComponentId.DmsClient.ToString());

        public string LogPath => Folder(DmsConfigDb.GetComponentUserLogPath, DmsComponentId.DmsClient.ToString());

        public string PeldeRelTempPath => Path.Combine(Path.GetTempPath(), "TORDEREL");

        public string GetK0005161KonfigPath => Folder(DmsConfigDb.GetComponentConfigPath, "K0005161");

        public string GetK0005201KonfigPath => Folder(DmsConfigDb.GetComponentConfigPath, "K0005201");

        public string GetK0005161LogPath => Folder(DmsConfigDb.GetComponentUserLogPath, "K0005161");

        public string GetK0000204ProgPath => Folder(DmsConfigDb.GetComponentProgPath, "K0000204");

        public string GetK0005100ProgPath => Folder(DmsConfigDb.GetComponentProgPath, "K0005100");

        public string GetK0000203ProgPath => Folder(DmsConfigDb.GetComponentProgPath, "K0000203");

        public bool IsOcrInstalled() => Listed("K0000155");

        public bool IsServerVersionInstalled() => Listed("K0000101");

        public string GetAppData => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        public string GetPeldeRelRoamingPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PELDEREL");

        public string ViewerProgPath => Folder(DmsConfigDb.GetComponentProgPath, "K0000204");

        public bool IsSchriftguterstellungProInstalled => Listed("K0005100");

        public bool IsPhantasyInstalled => Listed("K0005000");

        private static bool Listed(string componentId) => !string.IsNullOrEmpty(Folder(DmsConfigDb.GetComponentConfigPath, componentId));

        /// <summary>The folder of the component, empty when the configuration database does not list it.</summary>
        private static string Folder(Func<string, string> folder, string componentId)
        {
            try
            {
                return folder(componentId);
            }
            catch (DmsInfrastructureException)
            {
                return string.Empty;
            }
        }
    }
}
