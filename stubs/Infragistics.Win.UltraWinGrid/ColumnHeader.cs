/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the header of a column, whose caption is the
 * column's header text.
 */
namespace Infragistics.Win.UltraWinGrid
{
  public class ColumnHeader
  {
    internal ColumnHeader(UltraGridColumn column)
    {
      Column = column;
    }

    public UltraGridColumn Column { get; }

    public string Caption
    {
      get { return Column.Column.HeaderText; }
      set { Column.Column.HeaderText = value; }
    }
  }
}
