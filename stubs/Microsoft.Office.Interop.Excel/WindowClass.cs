/*
 * Stand-in for Excel: the window of a workbook: its caption.
 */
namespace Microsoft.Office.Interop.Excel
{
    public sealed class WindowClass : Window
    {
        public object Caption { get; set; }
    }
}
