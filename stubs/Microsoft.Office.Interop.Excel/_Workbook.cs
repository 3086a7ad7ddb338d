/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel._Workbook): one workbook: its
 * names, state and format, saving and closing, its sheets, defined names and windows, and its
 * built-in and custom document properties.
 */
namespace Microsoft.Office.Interop.Excel
{
    public interface _Workbook
    {
        string Name { get; }

        string FullName { get; }

        string Path { get; }

        bool Saved { get; set; }

        bool ReadOnly { get; }

        bool HasVBProject { get; }

        bool IsInplace { get; }

        XlFileFormat FileFormat { get; }

        Application Application { get; }

        Sheets Worksheets { get; }

        dynamic ActiveSheet { get; }

        Names Names { get; }

        Windows Windows { get; }

        dynamic BuiltinDocumentProperties { get; }

        dynamic CustomDocumentProperties { get; }

        void Save();

        void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null);

        void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
    }
}
