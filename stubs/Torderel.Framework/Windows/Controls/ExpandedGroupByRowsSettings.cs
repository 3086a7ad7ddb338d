/*
 * Stand-in for the host grid's saved expanded group rows (Torderel.Framework.Windows.Controls
 * .ExpandedGroupByRowsSettings); the stand-in grid groups no rows, so there are none to keep.
 */
namespace Torderel.Framework.Windows.Controls
{
    public class ExpandedGroupByRowsSettings
    {
    }
}
