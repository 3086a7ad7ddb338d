/*
 * Stand-in: turns a DDMA document into a document of the export engine: its unique id, its subject
 * (BETREFF) as description and its index fields.
 */
using TORDEREL.DMS.Interop.DVBSTDDDMA001;

namespace TORDEREL.DMS.Exchange
{
    public class DocumentConverter
    {
        public DocumentConverter(EnumDMSType dmsType)
        {
        }

        public void ConvertComToNet(DvDMSDokument dokument, ref IDocument document)
        {
            var stored = (DvDMSDokumentClass)dokument;
            document.GUID = stored.UniqueDokID;
            string subject;
            document.Description = stored.Indexdaten.TryGetValue("BETREFF", out subject) ? subject : string.Empty;
            foreach (var field in stored.Indexdaten)
                document.IndexData[field.Key] = field.Value;
        }
    }
}
