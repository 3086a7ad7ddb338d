/*
 * Stand-in for a document of the DDMA interface: its unique id, its index fields in their order,
 * its files in the store, its filing (read from the index fields ARP_BEREICH_ID/_BEZ, ARP_ORDNER_*,
 * ARP_REGISTER_*, ARP_FACH_*), its export date (EXPORT_DATUM) and the result code of the last call
 * (ST_DlgErg, "1" for success).
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public class DvDMSDokumentClass : DvDMSDokument
    {
        private DvDMSDocumentDataExchange dataExchange;

        public DvDMSDokumentClass()
        {
            DokumentStore.EnsureInstalled();
            Clear();
        }

        public string UniqueDokID { get; set; }

        public string ST_DlgErg { get; set; }

        public Dictionary<string, string> Indexdaten { get; private set; }

        public List<string> Dateien { get; private set; }

        public DvDMSDocumentDataExchange DMSDocumentDataExchangeParam
        {
            get
            {
                if (dataExchange == null)
                {
                    dataExchange = new DvDMSDocumentDataExchange();
                    string text;
                    DateTime date;
                    if (Indexdaten.TryGetValue(DvDMSDocumentDataExchange.ExportDateField, out text) &&
                        DateTime.TryParseExact(text, DvDMSDocumentDataExchange.ExportDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                        dataExchange.ExportDate = date;
                }
                return dataExchange;
            }
        }

        public object DMSBereichParam => Ablage("ARP_BEREICH");

        public object DMSOrdnerParam => Ablage("ARP_ORDNER");

        public object DMSRegisterParam => Ablage("ARP_REGISTER");

        public object DMSFachParam => Ablage("ARP_FACH");

        public void Clear()
        {
            UniqueDokID = null;
            ST_DlgErg = null;
            Indexdaten = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Dateien = new List<string>();
            dataExchange = null;
        }

        private DvDMSAblage Ablage(string prefix)
        {
            string id, name;
            Indexdaten.TryGetValue(prefix + "_ID", out id);
            Indexdaten.TryGetValue(prefix + "_BEZ", out name);
            return id == null ? null : new DvDMSAblage { Id = id, Bezeichnung = name };
        }
    }
}
