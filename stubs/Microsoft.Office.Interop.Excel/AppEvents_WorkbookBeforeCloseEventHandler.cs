/*
 * Stand-in for Excel's object model
 * (Microsoft.Office.Interop.Excel.AppEvents_WorkbookBeforeCloseEventHandler): a workbook is about
 * to close; Cancel keeps it open.
 */
namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_WorkbookBeforeCloseEventHandler(Workbook Wb, ref bool Cancel);
}
