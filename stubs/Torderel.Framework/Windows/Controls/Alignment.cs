/*
 * Stand-in for the host control library's alignment of a text or a column's data
 * (Torderel.Framework.Windows.Controls.Alignment).
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum Alignment
    {
        Default,
        Near,
        Center,
        Far,
        TopLeft,
        TopRight,
        MiddleCenter
    }
}
