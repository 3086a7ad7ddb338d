/*
 * Stand-in for Infragistics.Win.UltraWinGrid: what a click on a cell does; RowSelect selects the
 * whole row.
 */
namespace Infragistics.Win.UltraWinGrid
{
  public enum CellClickAction
  {
    Default,
    EditAndSelectText,
    RowSelect
  }
}
