/*
 * Stand-in for the icon a tab of the host's tab control shows (Torderel.Framework.Windows.Controls
 * .ExtendedTabIconType): none, or the replaceable (warning) icon.
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum ExtendedTabIconType
    {
        None,
        ReplaceableIcon
    }
}
