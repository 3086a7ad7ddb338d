/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the cells of a row, by column key.
 */
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
  public class CellsCollection
  {
    private readonly UltraGridRow _row;

    internal CellsCollection(UltraGridRow row)
    {
      _row = row;
    }

    public UltraGridCell this[string key]
    {
      get
      {
        DataGridViewColumn column = _row.Grid.View.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.DataPropertyName == key);
        if (column == null)
        {
          throw new System.ArgumentException("Key not found: " + key, nameof(key));
        }
        return new UltraGridCell(_row, _row.Row.Cells[column.Index]);
      }
    }
  }
}
