/*
 * Stand-in for Excel: the windows of a workbook: its one window.
 */
namespace Microsoft.Office.Interop.Excel
{
    public sealed class WindowsClass : ItemList<Window>, Windows
    {
        internal WindowsClass(Window window)
        {
            Items.Add(window);
        }
    }
}
