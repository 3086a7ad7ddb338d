/*
 * Stand-in for how the host grid sizes its columns to their content
 * (Torderel.Framework.Windows.Controls.PerformAutoSizeType).
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum PerformAutoSizeType
    {
        None
    }
}
