/*
 * Stand-in: the data-exchange data of a document; the export date is kept in its index field
 * EXPORT_DATUM.
 */
using System;

namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public class DvDMSDocumentDataExchange
    {
        public const string ExportDateField = "EXPORT_DATUM";
        public const string ExportDateFormat = "dd.MM.yyyy HH:mm:ss";

        public DateTime ExportDate { get; set; }
    }
}
