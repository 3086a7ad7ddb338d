/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the scroll styles the program names.
 */
namespace Infragistics.Win.UltraWinGrid
{
  public enum ScrollStyle
  {
    Default,
    Immediate
  }
}
