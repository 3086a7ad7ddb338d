/*
 * A container of the document tray (see ITrayContainer): a folder of the tray whose files are filed
 * together as one document.
 */
using System.Collections.Generic;
using System.IO;

namespace PeldeRel.Dokumentekorb.Public
{
    public class TrayContainer : ITrayContainer
    {
        public TrayContainer(string folder)
        {
            Id = Path.GetFullPath(folder);
        }

        public string Id { get; }

        public string Name => Path.GetFileName(Id);

        public string IndexData { get; set; }

        public string AnalyzerData { get; set; }

        public ITrayDocumentCollection Documents { get; } = new TrayDocumentCollection();
    }
}
