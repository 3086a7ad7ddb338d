/*
 * Stand-in for Infragistics.Win.UltraWinGrid: a row, on a DataGridView row: its cells by column
 * key, its error text and its band.
 */
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
  public class UltraGridRow
  {
    private readonly UltraGrid _grid;

    private UltraGridRow(UltraGrid grid, DataGridViewRow row)
    {
      _grid = grid;
      Row = row;
      Cells = new CellsCollection(this);
      DataErrorInfo = new RowDataErrorInfo(row);
    }

    internal static UltraGridRow Of(UltraGrid grid, int index)
    {
      DataGridViewRow row = grid.View.Rows[index];
      if (!(row.Tag is UltraGridRow wrapper))
      {
        wrapper = new UltraGridRow(grid, row);
        row.Tag = wrapper;
      }
      return wrapper;
    }

    internal DataGridViewRow Row { get; }
    internal UltraGrid Grid => _grid;
    public int Index => Row.Index;
    public CellsCollection Cells { get; }
    public RowDataErrorInfo DataErrorInfo { get; }
    public bool IsGroupByRow => false;
    public UltraGridBand Band => _grid.DisplayLayout.Bands[0];
  }
}
