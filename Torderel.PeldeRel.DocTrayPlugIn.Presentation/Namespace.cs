/*
 * The trace category of the document tray plug-in's presentation and the keys of the fields the
 * masks show in the tray's viewer (the e-invoice's date, number and gross total).
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public static class Namespace
    {
        public static readonly string TraceCategory = typeof(Namespace).Namespace;

        public const string ViewerInvoiceDate = "ViewerInvoiceDate";

        public const string ViewerInvoiceNumber = "ViewerInvoiceNumber";

        public const string ViewerInvoiceGrossTotal = "ViewerInvoiceGrossTotal";
    }
}
