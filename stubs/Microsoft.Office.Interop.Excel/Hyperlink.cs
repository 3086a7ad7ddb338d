/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.Hyperlink): one hyperlink: its
 * address, shown text and tooltip.
 */
namespace Microsoft.Office.Interop.Excel
{
    public interface Hyperlink
    {
        string Address { get; set; }

        string TextToDisplay { get; set; }

        string ScreenTip { get; set; }
    }
}
