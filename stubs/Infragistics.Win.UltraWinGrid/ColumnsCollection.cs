/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the columns of a band, those of the DataGridView in
 * their order, found by position or key.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
  public class ColumnsCollection : IEnumerable<UltraGridColumn>
  {
    private readonly UltraGridBand _band;

    internal ColumnsCollection(UltraGridBand band)
    {
      _band = band;
    }

    private IEnumerable<DataGridViewColumn> ViewColumns =>
      _band.Layout.Grid?.View.Columns.Cast<DataGridViewColumn>() ?? Enumerable.Empty<DataGridViewColumn>();

    public int Count => ViewColumns.Count();
    public UltraGridColumn this[int index] => UltraGridColumn.Of(ViewColumns.ElementAt(index), _band);

    public UltraGridColumn this[string key]
    {
      get
      {
        DataGridViewColumn column = ViewColumns.FirstOrDefault(c => c.DataPropertyName == key);
        // An unknown key gives null in this stub, unlike UltraGrid, which throws.
        return column == null ? null : UltraGridColumn.Of(column, _band);
      }
    }

    public IEnumerator<UltraGridColumn> GetEnumerator() => ViewColumns.Select(column => UltraGridColumn.Of(column, _band)).ToList().GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }
}
