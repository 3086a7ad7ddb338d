/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the list of the column chooser: a check box for
 * each column, checked when the column is shown.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
  /// <summary>
  /// A checked list filled by Fill and read by Apply; Style, MultipleBandSupport and
  /// SyncLookWithSourceGrid are only stored, unlike Infragistics, where they shape the chooser.
  /// </summary>
  public class UltraGridColumnChooser : UserControl
  {
    private readonly CheckedListBox _list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

    public UltraGridColumnChooser()
    {
      Controls.Add(_list);
      DisplayLayout = new UltraGridLayout(null);
    }

    public MultipleBandSupport MultipleBandSupport { get; set; }
    public ColumnChooserStyle Style { get; set; }
    public bool SyncLookWithSourceGrid { get; set; }
    public UltraGridLayout DisplayLayout { get; }

    internal void Fill(List<UltraGridColumn> columns)
    {
      _list.Items.Clear();
      foreach (UltraGridColumn column in columns)
      {
        _list.Items.Add(string.IsNullOrEmpty(column.Header.Caption) ? column.Key : column.Header.Caption, !column.Hidden);
      }
    }

    internal void Apply(List<UltraGridColumn> columns)
    {
      for (int i = 0; i < columns.Count; i++)
      {
        columns[i].Hidden = !_list.GetItemChecked(i);
      }
    }

    protected override void OnVisibleChanged(System.EventArgs e)
    {
      base.OnVisibleChanged(e);
      if (!DisplayLayout.Appearance.BackColor.IsEmpty)
      {
        _list.BackColor = DisplayLayout.Appearance.BackColor;
      }
    }
  }
}
