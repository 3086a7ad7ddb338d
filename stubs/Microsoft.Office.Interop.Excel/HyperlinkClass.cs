/*
 * Stand-in for Excel: one hyperlink of a worksheet: its cell, address, shown text and tooltip.
 */
namespace Microsoft.Office.Interop.Excel
{
    public sealed class HyperlinkClass : Hyperlink
    {
        public Range Anchor { get; internal set; }

        public string Address { get; set; }

        public string TextToDisplay { get; set; }

        public string ScreenTip { get; set; }
    }
}
