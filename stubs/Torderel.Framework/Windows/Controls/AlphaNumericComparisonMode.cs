/*
 * Stand-in for the host grid's comparison of texts with numbers
 * (Torderel.Framework.Windows.Controls.AlphaNumericComparisonMode); the stand-in grid sorts as
 * Windows Forms does.
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum AlphaNumericComparisonMode
    {
        None,
        Default,
        DotNetDefault,
        Ordinal,
        Comparison,
        Both
    }
}
