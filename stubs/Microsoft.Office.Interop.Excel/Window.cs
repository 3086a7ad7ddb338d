/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.Window): one window of a
 * workbook: its caption.
 */
namespace Microsoft.Office.Interop.Excel
{
    public interface Window
    {
        object Caption { get; set; }
    }
}
