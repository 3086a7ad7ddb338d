/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.XlXmlImportResult): the result
 * of an XML import.
 */
namespace Microsoft.Office.Interop.Excel
{
    public enum XlXmlImportResult
    {
        xlXmlImportSuccess = 0,
        xlXmlImportElementsTruncated = 1,
        xlXmlImportValidationFailed = 2
    }
}
