/*
 * The document store of the DDMA stand-in: the folder named by the environment variable DDMA_STORE,
 * else DDMA in the user's local application-data folder. Without that folder the interface counts
 * as not installed: creating its classes raises the COM error "class not registered". Each document
 * is a subfolder named by its unique id (a GUID) with its files and an index.txt of NAME=VALUE lines
 * (UTF-8, in their order). The optional ddma.ini of the store names the active document system
 * (Type=dmsTypeDMSForDesktop, dmsTypeDokorg or DMS_TYPE_SAPERION; the DMS when missing).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public static class DokumentStore
    {
        public const string FolderVariable = "DDMA_STORE";
        public const string IndexFileName = "index.txt";
        private const int ClassNotRegistered = unchecked((int)0x80040154);

        public static string Folder
        {
            get
            {
                return Environment.GetEnvironmentVariable(FolderVariable) is string folder && folder.Length > 0
                    ? folder
                    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DDMA");
            }
        }

        /// <summary>Raises the COM error of an unregistered class when the store is missing.</summary>
        public static void EnsureInstalled()
        {
            if (!Directory.Exists(Folder))
                throw new COMException("Klasse nicht registriert (DDMA-Dokumentablage " + Folder + " fehlt)", ClassNotRegistered);
        }

        public static EnumDMSType ActiveType()
        {
            string settings = Path.Combine(Folder, "ddma.ini");
            if (File.Exists(settings))
            {
                string type;
                if (ReadFields(settings).TryGetValue("Type", out type))
                    return (EnumDMSType)Enum.Parse(typeof(EnumDMSType), type, true);
            }
            return EnumDMSType.dmsTypeDMSForDesktop;
        }

        /// <summary>The folder of the document with the id (in any letter case), or null.</summary>
        public static string FindFolder(string uniqueDokId)
        {
            if (string.IsNullOrEmpty(uniqueDokId))
                return null;
            return Directory.GetDirectories(Folder)
                            .FirstOrDefault(folder => string.Equals(Path.GetFileName(folder), uniqueDokId, StringComparison.OrdinalIgnoreCase));
        }

        public static DvDMSDokumentClass Load(string folder)
        {
            var dokument = new DvDMSDokumentClass();
            dokument.UniqueDokID = Path.GetFileName(folder).ToUpperInvariant();
            string index = Path.Combine(folder, IndexFileName);
            if (File.Exists(index))
            {
                foreach (var field in ReadFields(index))
                    dokument.Indexdaten[field.Key] = field.Value;
            }
            dokument.Dateien.AddRange(Directory.GetFiles(folder).Where(file => Path.GetFileName(file) != IndexFileName)
                                               .OrderBy(file => file, StringComparer.Ordinal));
            dokument.ST_DlgErg = "1";
            return dokument;
        }

        public static IEnumerable<DvDMSDokumentClass> LoadAll()
        {
            return Directory.GetDirectories(Folder).OrderBy(folder => folder, StringComparer.Ordinal).Select(Load);
        }

        public static void Save(string folder, DvDMSDokumentClass dokument)
        {
            File.WriteAllLines(Path.Combine(folder, IndexFileName),
                dokument.Indexdaten.Select(field => field.Key + "=" + field.Value), new UTF8Encoding(false));
        }

        private static Dictionary<string, string> ReadFields(string file)
        {
            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                    fields[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
            }
            return fields;
        }
    }
}
