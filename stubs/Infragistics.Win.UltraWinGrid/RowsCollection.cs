/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the rows of a grid, those of the DataGridView.
 * Group-by rows are not rebuilt, so expanding and collapsing all groups has nothing to do.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
  public class RowsCollection : IEnumerable<UltraGridRow>
  {
    private readonly UltraGrid _grid;

    internal RowsCollection(UltraGrid grid)
    {
      _grid = grid;
    }

    public int Count => _grid.View.Rows.Count;
    public UltraGridRow this[int index] => UltraGridRow.Of(_grid, index);

    public void ExpandAll(bool recursive)
    {
    }

    public void CollapseAll(bool recursive)
    {
    }

    public IEnumerator<UltraGridRow> GetEnumerator() => Enumerable.Range(0, Count).Select(index => this[index]).ToList().GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }
}
