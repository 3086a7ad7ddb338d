/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the error text of a row, which the grid shows at
 * the row when row errors are on.
 */
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
  public class RowDataErrorInfo
  {
    private readonly DataGridViewRow _row;

    internal RowDataErrorInfo(DataGridViewRow row)
    {
      _row = row;
    }

    public string RowError
    {
      get { return _row.ErrorText; }
      set { _row.ErrorText = value; }
    }
  }
}
