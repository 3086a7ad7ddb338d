/*
 * Stand-in for Infragistics.Win.UltraWinGrid: whether the grid shows the error texts of rows.
 */
namespace Infragistics.Win.UltraWinGrid
{
  public enum SupportDataErrorInfo
  {
    None,
    RowsOnly
  }
}
