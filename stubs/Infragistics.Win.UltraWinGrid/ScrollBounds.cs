/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the scroll bounds the program names.
 */
namespace Infragistics.Win.UltraWinGrid
{
  public enum ScrollBounds
  {
    Default,
    ScrollToFill
  }
}
