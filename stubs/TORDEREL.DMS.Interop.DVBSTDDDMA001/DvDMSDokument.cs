/*
 * Stand-in: a document of the DDMA interface (see DvDMSDokumentClass).
 */
namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public interface DvDMSDokument
    {
        string UniqueDokID { get; set; }

        string ST_DlgErg { get; }

        DvDMSDocumentDataExchange DMSDocumentDataExchangeParam { get; }

        object DMSBereichParam { get; }

        object DMSOrdnerParam { get; }

        object DMSRegisterParam { get; }

        object DMSFachParam { get; }

        void Clear();
    }
}
