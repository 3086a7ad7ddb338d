/*
 * Stand-in for PowerPoint's object model (Microsoft.Office.Interop.PowerPoint.Hyperlink): one
 * hyperlink of a slide: its address, shown text and tooltip.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
    public interface Hyperlink
    {
        string Address { get; set; }

        string TextToDisplay { get; set; }

        string ScreenTip { get; set; }
    }
}
