/*
 * Stand-in for the host control library's kind of value of a text box
 * (Torderel.Framework.Windows.Controls.FormatType).
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum FormatType
    {
        Text,
        Time
    }
}
