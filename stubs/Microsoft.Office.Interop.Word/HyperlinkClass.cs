/*
 * Stand-in for one hyperlink of a Word document: its address, shown text and tooltip.
 */
namespace Microsoft.Office.Interop.Word
{
    public sealed class HyperlinkClass : Hyperlink
    {
        public string Address { get; set; }

        public string TextToDisplay { get; set; }

        public string ScreenTip { get; set; }
    }
}
