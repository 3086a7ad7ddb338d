/*
 * Stand-in for whether the host grid's cells can be edited (Torderel.Framework.Windows.Controls.GridMode).
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum GridMode
    {
        View,
        Edit
    }
}
