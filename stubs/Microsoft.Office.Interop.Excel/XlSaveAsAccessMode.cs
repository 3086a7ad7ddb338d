/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.XlSaveAsAccessMode): how a
 * saved workbook may be accessed.
 */
namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
        xlShared = 2,
        xlExclusive = 3
    }
}
