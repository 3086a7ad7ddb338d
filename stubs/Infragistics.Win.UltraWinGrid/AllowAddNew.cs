/*
 * Stand-in for Infragistics.Win.UltraWinGrid: whether rows may be added.
 */
namespace Infragistics.Win.UltraWinGrid
{
  public enum AllowAddNew
  {
    Default,
    No,
    Yes
  }
}
