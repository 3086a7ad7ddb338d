/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the selected rows of a grid, in row order; rows are
 * added to and cleared from the DataGridView's selection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
  public class SelectedRowsCollection : IEnumerable<UltraGridRow>
  {
    private readonly UltraGrid _grid;

    internal SelectedRowsCollection(UltraGrid grid)
    {
      _grid = grid;
    }

    public int Count => _grid.View.SelectedRows.Count;

    public void Clear()
    {
      _grid.View.ClearSelection();
    }

    public void Add(UltraGridRow row)
    {
      if (row != null)
      {
        _grid.View.Rows[row.Index].Selected = true;
      }
    }

    public IEnumerator<UltraGridRow> GetEnumerator() =>
      _grid.View.SelectedRows.Cast<DataGridViewRow>().OrderBy(row => row.Index)
        .Select(row => UltraGridRow.Of(_grid, row.Index)).ToList().GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }
}
