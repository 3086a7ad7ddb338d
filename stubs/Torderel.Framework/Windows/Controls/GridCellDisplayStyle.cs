/*
 * Stand-in for how the cells of a host grid column are drawn (Torderel.Framework.Windows.Controls.GridCellDisplayStyle): as text or as check boxes.
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum GridCellDisplayStyle
    {
        Default,
        CheckBox
    }
}
