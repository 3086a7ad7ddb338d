/*
 * The Excel application, workbook and worksheet of the Excel object model as far as the export of
 * the filing structure drives them, declared beside the part's other Excel types: the application
 * (created through its COM class), its visibility and workbooks; a workbook's sheets; a
 * worksheet's name, rows, columns and cells, which COM hands back as late-bound objects.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System.Runtime.InteropServices;

#pragma warning disable 1591

    [ComImport()]
    [Guid("000208D5-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [CoClass(typeof(ApplicationClass))]
    [TypeIdentifier()]
    public interface Application
    {
        bool Visible { get; set; }

        Workbooks Workbooks { get; }
    }

    [ComImport()]
    [Guid("00024500-0000-0000-C000-000000000046")]
    public class ApplicationClass
    {
    }

    [ComImport()]
    [Guid("000208DA-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier()]
    public interface Workbook
    {
        Sheets Sheets { get; }
    }

    [ComImport()]
    [Guid("000208D8-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier()]
    public interface Worksheet
    {
        string Name { get; set; }

        dynamic Rows { get; }

        dynamic Columns { get; }

        dynamic Cells { get; }
    }

#pragma warning restore 1591
}
