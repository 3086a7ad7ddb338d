/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.XlCorruptLoad): how a damaged
 * workbook is opened.
 */
namespace Microsoft.Office.Interop.Excel
{
    public enum XlCorruptLoad
    {
        xlNormalLoad = 0,
        xlRepairFile = 1,
        xlExtractData = 2
    }
}
