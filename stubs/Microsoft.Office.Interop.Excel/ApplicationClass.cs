/*
 * Stand-in for Excel itself (the coclass Microsoft.Office.Interop.Excel.ApplicationClass), a plain
 * host program: it keeps its open workbooks (the last opened or created one is active, with its
 * active cell and selection) and raises Excel's events when a workbook is opened, saved or closed
 * while events are enabled. Quitting closes every workbook without saving.
 */
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass : Application
    {
        public ApplicationClass()
        {
            Workbooks = new WorkbooksClass(this);
        }

        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;

        public event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;

        public event AppEvents_WorkbookBeforeSaveEventHandler WorkbookBeforeSave;

        public string Name => "Microsoft Excel";

        public string Version => "16.0";

        public string Caption { get; set; } = "Excel";

        public Workbooks Workbooks { get; }

        public Workbook ActiveWorkbook => ((WorkbooksClass)Workbooks).Items.LastOrDefault();

        public Range ActiveCell => ((WorksheetClass)ActiveWorkbook?.ActiveSheet)?.ActiveCell;

        public object Selection => ActiveCell;

        public XlFileFormat DefaultSaveFormat => XlFileFormat.xlOpenXMLWorkbook;

        public bool EnableEvents { get; set; } = true;

        public bool Interactive { get; set; } = true;

        public Microsoft.Office.Core.COMAddIns COMAddIns { get; } = new Microsoft.Office.Core.OfficeCOMAddIns();

        public void Quit()
        {
            foreach (var workbook in ((WorkbooksClass)Workbooks).Items.ToList())
                ((WorkbookClass)workbook).Remove();
        }

        internal void RaiseWorkbookOpen(Workbook workbook)
        {
            if (EnableEvents)
                WorkbookOpen?.Invoke(workbook);
        }

        internal bool RaiseWorkbookBeforeClose(Workbook workbook)
        {
            var cancel = false;
            if (EnableEvents)
                WorkbookBeforeClose?.Invoke(workbook, ref cancel);
            return cancel;
        }

        internal bool RaiseWorkbookBeforeSave(Workbook workbook, bool saveAsUi)
        {
            var cancel = false;
            if (EnableEvents)
                WorkbookBeforeSave?.Invoke(workbook, saveAsUi, ref cancel);
            return cancel;
        }
    }
}
