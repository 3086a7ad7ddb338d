/*
 * Stand-in for Infragistics.Win.UltraWinGrid: a column, on a DataGridView column: its key (the
 * bound field), header caption, visibility, place in the column chooser and cell activation (a
 * column whose cells may not be edited is read-only).
 */
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
  public class UltraGridColumn
  {
    private Activation _cellActivation;

    private UltraGridColumn(DataGridViewColumn column, UltraGridBand band)
    {
      Column = column;
      Band = band;
      Header = new ColumnHeader(this);
    }

    internal static UltraGridColumn Of(DataGridViewColumn column, UltraGridBand band)
    {
      if (!(column.Tag is UltraGridColumn wrapper))
      {
        wrapper = new UltraGridColumn(column, band);
        column.Tag = wrapper;
      }
      return wrapper;
    }

    internal DataGridViewColumn Column { get; }
    public UltraGridBand Band { get; }
    public string Key => string.IsNullOrEmpty(Column.DataPropertyName) ? Column.Name : Column.DataPropertyName;
    public ColumnHeader Header { get; }
    public ExcludeFromColumnChooser ExcludeFromColumnChooser { get; set; }

    public bool Hidden
    {
      get { return !Column.Visible; }
      set { Column.Visible = !value; }
    }

    public Activation CellActivation
    {
      get { return _cellActivation; }
      set
      {
        _cellActivation = value;
        Column.ReadOnly = value != Activation.AllowEdit;
      }
    }
  }
}
