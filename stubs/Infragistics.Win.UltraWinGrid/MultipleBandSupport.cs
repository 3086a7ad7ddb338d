/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the band handling of the column chooser.
 */
namespace Infragistics.Win.UltraWinGrid
{
  public enum MultipleBandSupport
  {
    Default,
    SingleBandOnly,
    ShowBandSelectionUI
  }
}
