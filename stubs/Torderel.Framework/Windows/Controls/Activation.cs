/*
 * Stand-in for whether the cells of a host grid column can be edited
 * (Torderel.Framework.Windows.Controls.Activation).
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum Activation
    {
        AllowEdit,
        NoEdit,
        Disabled
    }
}
