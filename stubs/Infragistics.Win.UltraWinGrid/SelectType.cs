/*
 * Stand-in for Infragistics.Win.UltraWinGrid: how many rows (or cells, columns) may be selected
 * at once.
 */
namespace Infragistics.Win.UltraWinGrid
{
  public enum SelectType
  {
    Default,
    None,
    Single,
    Extended
  }
}
