/*
 * A plain holder for one e-mail attachment: its bytes and valid length, name, extension,
 * conversion flag, page count and info text, all kept in public fields.
 */
using System;


namespace Converter.Worker {
    public class EMailAttachDaten {
        public byte[] bAttachmentBinaer;   // Eingelesenes Attachment
        public int iAttachmentLength;   // Länge des Attachment, weil eingelesenes Array auch zu lang sein sein kann
        public string sExtension;       // Dateindung -> muss auf dem Basis des Attachment gemacht werden
        public string sFileName;        // Datei-Name -> muss auf dem Basis des Attachment gemacht werden
        public bool isConverted;        // Konvertiert wurde -> wenn anderes Format als PDF oder kein PDF nach PDF wird hier TRUE 
        public int iPages;              // Anzahl Seiten
        public string sConvertInfo;
    }
}
