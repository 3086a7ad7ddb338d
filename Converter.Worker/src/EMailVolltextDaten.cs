/*
 * Carries one e-mail through conversion. It holds the source file name, the parsed MapiMessage,
 * the body text and the attachment array, plus the fields used to build the combined PDF or XPS:
 * the body as PDF bytes, the target format, the output name, page totals and abort limits.
 */
using System;

using Aspose.Email.Mapi;

namespace Converter.Worker {
    public class EMailVolltextDaten {
        public string sEmlFile;
        public MapiMessage msg;
        public string sMailBody;            // WICHTIG im SaveProcess muss ggf. "s" durch "ss" ersetzt werden
        /// <summary>
        /// Nothing here ties this count to mAttaches.Length, and mAttaches stays null until it is
        /// assigned.
        /// </summary>
        public int iCountAttaches;
        public EMailAttachDaten[] mAttaches;

        #region Felder für PDF-Erstellung
        // Parameter für PDF-Erstellung
        public byte[] bMailBodyAsPdf = null;    // binaries Mailbody in <PDF-Format, muss zuerst erzeugt werden, siehe GeneratePDFFromMailWithAttaches() 
        /// <summary>
        /// Starts as NotSpecified (0) until a caller chooses a target format.
        /// </summary>
        public DocumentConverterWorker.TargetFormat targetFormat = DocumentConverterWorker.TargetFormat.NotSpecified;   // so liegt vor, wegen Mail-Body ggf. PDF + n Attachments
        public string sPDF_XPS_OutFileName;                                                                              // Name des komplett erzeugten PDF/XPS-Files
        public string sResponseInfo; // ggf. Meldungen für die Fehler-Files
        public int iTotalPages;                 // Anzahl Seiten gesamt
        public int iMailBodyPages;              // Seitenanzahl für Eintrag im Outlook, ohne angehängte Dateien
        public int iMaxPageToAbort;             // maximale Anzahl Seiten -> Konversion abbrechen, wenn zu viel, ggf. auch diese Mail überspringen (-1 = für Dialog Mailpost nicht abbrechen)
        /// <summary>
        /// A DateTime despite its prefix, holding DateTime.MinValue until it is assigned.
        /// </summary>
        public DateTime iTimeOver;             // maximale Konversionszeit -> Konversion abbrechen, wenn zu lange dauert
        #endregion

    }
}
