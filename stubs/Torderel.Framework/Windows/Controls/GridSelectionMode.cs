/*
 * Stand-in for how many rows of the host grid can be selected (Torderel.Framework.Windows.Controls
 * .GridSelectionMode).
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum GridSelectionMode
    {
        None,
        Single,
        Multiple
    }
}
