/*
 * Stand-in for the host control library's vertical alignment of a label's text
 * (Torderel.Framework.Windows.Controls.VerticalAlignment); Middle and Center both centre it.
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum VerticalAlignment
    {
        Top,
        Middle,
        Center = Middle,
        Bottom
    }
}
