/*
 * Stand-in for Infragistics.Win.UltraWinGrid: how a cell may be activated and edited.
 */
namespace Infragistics.Win.UltraWinGrid
{
  public enum Activation
  {
    AllowEdit,
    ActivateOnly,
    NoEdit,
    Disabled
  }
}
