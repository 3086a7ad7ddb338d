/*
 * Stand-in for Word: the windows of a document: its one window.
 */
namespace Microsoft.Office.Interop.Word
{
    public sealed class WindowsClass : ItemList<Window>, Windows
    {

        internal WindowsClass(Window window)
        {
            Items.Add(window);
        }
    }
}
