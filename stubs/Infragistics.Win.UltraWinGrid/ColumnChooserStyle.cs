/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the styles of the column chooser.
 */
namespace Infragistics.Win.UltraWinGrid
{
  public enum ColumnChooserStyle
  {
    Default,
    AllColumnsWithCheckBoxes
  }
}
