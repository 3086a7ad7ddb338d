/*
 * Stand-in: checks the files of DDMA documents out into a temporary folder for the export and
 * deletes that folder afterwards.
 */
using System.Collections.Generic;
using System.IO;
using TORDEREL.DMS.Interop.DVBSTDDDMA001;

namespace TORDEREL.DMS.Exchange
{
    public class DocumentFileManager
    {
        private readonly string tempFolder = Path.Combine(Path.GetTempPath(), "DMSExport_" + Path.GetRandomFileName());

        public DocumentFileManager(EnumDMSType dmsType)
        {
        }

        public IList<string> ExportFiles(DvDMSDokument dokument)
        {
            var stored = (DvDMSDokumentClass)dokument;
            string folder = Path.Combine(tempFolder, stored.UniqueDokID);
            Directory.CreateDirectory(folder);
            var files = new List<string>();
            foreach (string file in stored.Dateien)
            {
                string copy = Path.Combine(folder, Path.GetFileName(file));
                File.Copy(file, copy, true);
                files.Add(copy);
            }
            return files;
        }

        public void DeleteTempFiles()
        {
            if (Directory.Exists(tempFolder))
                Directory.Delete(tempFolder, true);
        }
    }
}
