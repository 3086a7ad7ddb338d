/*
 * Stand-in for Infragistics.Win.UltraWinGrid: what a click on a header does.
 */
namespace Infragistics.Win.UltraWinGrid
{
  public enum HeaderClickAction
  {
    Default,
    SortMulti
  }
}
