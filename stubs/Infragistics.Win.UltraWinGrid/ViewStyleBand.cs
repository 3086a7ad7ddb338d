/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the band view styles the program names.
 */
namespace Infragistics.Win.UltraWinGrid
{
  public enum ViewStyleBand
  {
    Default,
    OutlookGroupBy
  }
}
