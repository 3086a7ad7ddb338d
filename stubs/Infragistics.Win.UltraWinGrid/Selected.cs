/*
 * Stand-in for Infragistics.Win.UltraWinGrid: what is selected in a grid: its rows.
 */
namespace Infragistics.Win.UltraWinGrid
{
  public class Selected
  {
    internal Selected(UltraGrid grid)
    {
      Rows = new SelectedRowsCollection(grid);
    }

    public SelectedRowsCollection Rows { get; }
  }
}
