/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.Workbook): a workbook as Excel
 * hands it out.
 */
namespace Microsoft.Office.Interop.Excel
{
    public interface Workbook : _Workbook
    {
    }
}
