/*
 * Stand-in for where the host grid offers the row for a new entry (Torderel.Framework.Windows.Controls.AddNewRowArea).
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum AddNewRowArea
    {
        None,
        Top,
        Bottom
    }
}
