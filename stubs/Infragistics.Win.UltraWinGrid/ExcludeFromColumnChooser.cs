/*
 * Stand-in for Infragistics.Win.UltraWinGrid: whether a column is left out of the column chooser.
 */
namespace Infragistics.Win.UltraWinGrid
{
  public enum ExcludeFromColumnChooser
  {
    Default,
    True,
    False
  }
}
