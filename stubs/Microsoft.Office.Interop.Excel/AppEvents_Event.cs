/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.AppEvents_Event): the events
 * Excel raises for its workbooks.
 */
namespace Microsoft.Office.Interop.Excel
{
    public interface AppEvents_Event
    {
        event AppEvents_WorkbookOpenEventHandler WorkbookOpen;

        event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;

        event AppEvents_WorkbookBeforeSaveEventHandler WorkbookBeforeSave;
    }
}
