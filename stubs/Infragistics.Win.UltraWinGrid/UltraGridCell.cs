/*
 * Stand-in for Infragistics.Win.UltraWinGrid: a cell of a row and its value.
 */
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
  public class UltraGridCell
  {
    private readonly DataGridViewCell _cell;

    internal UltraGridCell(UltraGridRow row, DataGridViewCell cell)
    {
      Row = row;
      _cell = cell;
    }

    public UltraGridRow Row { get; }
    public object Value => _cell.Value;
  }
}
