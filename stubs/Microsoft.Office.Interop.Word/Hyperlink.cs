/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.Hyperlink): one hyperlink: its
 * address, shown text and tooltip.
 */
namespace Microsoft.Office.Interop.Word
{
    public interface Hyperlink
    {
        string Address { get; set; }

        string TextToDisplay { get; set; }

        string ScreenTip { get; set; }
    }
}
