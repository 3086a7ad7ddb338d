/*
 * Stand-in for Excel's object model
 * (Microsoft.Office.Interop.Excel.AppEvents_WorkbookOpenEventHandler): a workbook was opened.
 */
namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);
}
