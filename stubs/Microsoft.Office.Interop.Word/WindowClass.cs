/*
 * Stand-in for the window of a Word document: its caption.
 */
namespace Microsoft.Office.Interop.Word
{
    public sealed class WindowClass : Window
    {
        public string Caption { get; set; }
    }
}
