/*
 * Stand-in for the DMS object of the DDMA interface, on the document store (see DokumentStore): the
 * active system, a document found by its unique id (null when the store has none), and a document
 * written back with its filing (area, folder, register, compartment) and its export date.
 */
using System.Globalization;

namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public class DvDMSClass : DvDMS
    {
        public DvDMSClass()
        {
            DokumentStore.EnsureInstalled();
        }

        public EnumDMSType GetTypeEnum()
        {
            return DokumentStore.ActiveType();
        }

        public object GetDokument(object searchDokument, object bereich, object ordner, object register, object fach, int flags)
        {
            string folder = DokumentStore.FindFolder(((DvDMSDokument)searchDokument).UniqueDokID);
            return folder == null ? null : DokumentStore.Load(folder);
        }

        /// <summary>
        /// Stores the document; the result is the stored document, whose ST_DlgErg is "1", or the
        /// given one with ST_DlgErg "0" when the store has no document of its id.
        /// </summary>
        public object UpdateDokument(DvDMSDokument dokument, object bereich, object ordner, object register, object fach)
        {
            var stored = (DvDMSDokumentClass)dokument;
            string folder = DokumentStore.FindFolder(stored.UniqueDokID);
            if (folder == null)
            {
                stored.ST_DlgErg = "0";
                return stored;
            }
            File(stored, "ARP_BEREICH", bereich as DvDMSAblage);
            File(stored, "ARP_ORDNER", ordner as DvDMSAblage);
            File(stored, "ARP_REGISTER", register as DvDMSAblage);
            File(stored, "ARP_FACH", fach as DvDMSAblage);
            if (stored.DMSDocumentDataExchangeParam.ExportDate != default(System.DateTime))
                stored.Indexdaten[DvDMSDocumentDataExchange.ExportDateField] =
                    stored.DMSDocumentDataExchangeParam.ExportDate.ToString(DvDMSDocumentDataExchange.ExportDateFormat, CultureInfo.InvariantCulture);
            DokumentStore.Save(folder, stored);
            stored.ST_DlgErg = "1";
            return stored;
        }

        private static void File(DvDMSDokumentClass dokument, string prefix, DvDMSAblage ablage)
        {
            if (ablage == null || ablage.Id == null)
                return;
            dokument.Indexdaten[prefix + "_ID"] = ablage.Id;
            dokument.Indexdaten[prefix + "_BEZ"] = ablage.Bezeichnung ?? string.Empty;
        }
    }
}
