/*
 * A document of the document tray (see ITrayDocument): a file of this machine, known by its path,
 * with the id the tray gave it, the index data the mask keeps for it, and the analyser's and the
 * e-invoice recognition's results the tray got for it (none unless set).
 */
using System;
using System.IO;

namespace PeldeRel.Dokumentekorb.Public
{
    public class TrayDocument : ITrayDocument
    {
        public TrayDocument(string filePath, TrayContainer container = null)
        {
            Id = Path.GetFullPath(filePath);
            Guid = System.Guid.NewGuid();
            Container = container;
            container?.Documents.Add(this);
        }

        public string Id { get; }

        public Guid? Guid { get; set; }

        public string Name => Path.GetFileName(Id);

        public string Application => Path.GetExtension(Id).ToLowerInvariant();

        public int PageCount => 1;

        public ITrayContainer Container { get; }

        public string IndexData { get; set; }

        public string AnalyzerData { get; set; }

        public bool HasNewAnalyserData(ITrayDocument document)
        {
            return !string.IsNullOrEmpty(AnalyzerData) && (document == null || document.Id != Id);
        }

        public bool IsContentDirty => false;

        public ZugferdStatus ZugferdStatus { get; set; }

        public string ZugferdResult { get; set; }

        public CachedFile GetCachedFile()
        {
            return new CachedFile(Id);
        }

        public bool IsSameDocumentOrContainer(ITrayDocument document)
        {
            if (document == null)
                return false;
            if (document.Id == Id)
                return true;
            return Container != null && document.Container != null && document.Container.Id == Container.Id;
        }
    }
}
