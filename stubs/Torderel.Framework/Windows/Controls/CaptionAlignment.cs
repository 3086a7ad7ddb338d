/*
 * Stand-in for the host control library's placement of an input control's caption
 * (Torderel.Framework.Windows.Controls.CaptionAlignment).
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum CaptionAlignment
    {
        None,
        Left,
        Top,
        Right,
        LeftAlign,
        Center
    }
}
