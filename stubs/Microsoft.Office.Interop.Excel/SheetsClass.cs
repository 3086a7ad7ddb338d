/*
 * Stand-in for Excel: the worksheets of a workbook.
 */
namespace Microsoft.Office.Interop.Excel
{
    public sealed class SheetsClass : ItemList<object>, Sheets
    {
    }
}
