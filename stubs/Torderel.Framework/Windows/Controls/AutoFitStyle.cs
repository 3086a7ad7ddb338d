/*
 * Stand-in for how the host grid fits its columns to its width (Torderel.Framework.Windows.Controls.AutoFitStyle).
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum AutoFitStyle
    {
        None,
        ResizeAllColumns
    }
}
