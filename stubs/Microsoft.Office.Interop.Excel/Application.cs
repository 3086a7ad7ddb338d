/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.Application): the Excel
 * application: its name, version and caption, its workbooks, the active workbook, cell and
 * selection, the default save format, events and interactivity, its COM add-ins, quitting, and the
 * events of its workbooks.
 */
namespace Microsoft.Office.Interop.Excel
{
    public interface Application : AppEvents_Event
    {
        string Name { get; }

        string Version { get; }

        string Caption { get; set; }

        Workbooks Workbooks { get; }

        Workbook ActiveWorkbook { get; }

        Range ActiveCell { get; }

        object Selection { get; }

        XlFileFormat DefaultSaveFormat { get; }

        bool EnableEvents { get; set; }

        bool Interactive { get; set; }

        Microsoft.Office.Core.COMAddIns COMAddIns { get; }

        void Quit();
    }
}
