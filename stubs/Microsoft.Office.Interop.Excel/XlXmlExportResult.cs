/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.XlXmlExportResult): the result
 * of an XML export.
 */
namespace Microsoft.Office.Interop.Excel
{
    public enum XlXmlExportResult
    {
        xlXmlExportSuccess = 0,
        xlXmlExportValidationFailed = 1
    }
}
