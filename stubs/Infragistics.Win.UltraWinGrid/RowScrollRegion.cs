/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the scrolling area of the rows; FirstRow is the
 * first row shown.
 */
namespace Infragistics.Win.UltraWinGrid
{
  public class RowScrollRegion
  {
    private readonly UltraGrid _grid;

    internal RowScrollRegion(UltraGrid grid)
    {
      _grid = grid;
    }

    public UltraGridRow FirstRow
    {
      get
      {
        int index = _grid.View.FirstDisplayedScrollingRowIndex;
        if (index < 0)
        {
          index = _grid.View.Rows.Count > 0 ? 0 : -1;
        }
        return index < 0 ? null : _grid.Rows[index];
      }
    }
  }
}
