/*
 * Stand-in for what a click on a column header of the host grid does (Torderel.Framework.Windows.Controls.GridHeaderClickAction): sort, or nothing.
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum GridHeaderClickAction
    {
        Sort,
        None,
        NoAction
    }
}
