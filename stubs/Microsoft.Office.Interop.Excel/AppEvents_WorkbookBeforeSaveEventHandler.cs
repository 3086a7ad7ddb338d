/*
 * Stand-in for Excel's object model
 * (Microsoft.Office.Interop.Excel.AppEvents_WorkbookBeforeSaveEventHandler): a workbook is about to
 * be saved; Cancel stops the save.
 */
namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_WorkbookBeforeSaveEventHandler(Workbook Wb, bool SaveAsUI, ref bool Cancel);
}
