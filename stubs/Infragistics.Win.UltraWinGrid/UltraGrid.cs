/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the data grid, on a DataGridView that fills it. It
 * binds a DataSource, shows its columns with their captions, hides and chooses columns, selects
 * one or more whole rows, shows row error texts, keeps the active row and, when the source
 * changes, the column settings, and saves and loads its column layout as XML. Grouping, cards and the other looks of the original are not rebuilt;
 * their settings are kept as plain data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
  public class UltraGrid : UserControl, ISupportInitialize
  {
    private int _updateLevel;

    public UltraGrid()
    {
      View = new DataGridView
      {
        Dock = DockStyle.Fill,
        AllowUserToAddRows = false,
        AllowUserToDeleteRows = false,
        AllowUserToResizeRows = false,
        ReadOnly = true,
        SelectionMode = DataGridViewSelectionMode.FullRowSelect,
        BackgroundColor = SystemColors.Window,
        AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells
      };
      Controls.Add(View);
      DisplayLayout = new UltraGridLayout(this);
      Selected = new Selected(this);
      Rows = new RowsCollection(this);
      ActiveRowScrollRegion = new RowScrollRegion(this);
      View.SelectionChanged += (sender, e) =>
      {
        if (_updateLevel == 0)
        {
          AfterSelectChange?.Invoke(this, new AfterSelectChangeEventArgs());
        }
      };
      View.MouseDown += (sender, e) =>
      {
        DisplayLayout.UIElement.LastElementEntered = ElementAt(e.Location);
        OnMouseDown(e);
      };
      View.RowPrePaint += (sender, e) => DisplayLayout.ApplyLook();
      View.DataBindingComplete += (sender, e) => DisplayLayout.ApplyLook();
    }

    internal DataGridView View { get; }

    public event AfterSelectChangeEventHandler AfterSelectChange;
    public event BeforeColumnChooserDisplayedEventHandler BeforeColumnChooserDisplayed;

    public UltraGridLayout DisplayLayout { get; }
    public Selected Selected { get; }
    public RowsCollection Rows { get; }
    public RowScrollRegion ActiveRowScrollRegion { get; }
    public DefaultableBoolean UseFlatMode { get; set; }

    public object DataSource
    {
      get { return View.DataSource; }
      set
      {
        // The columns of a new source keep the caption, visibility, chooser setting and width
        // of the column of the same key, as the grid's layout does.
        var kept = DisplayLayout.Bands[0].Columns.ToDictionary(column => column.Key);
        View.DataSource = value;
        foreach (UltraGridColumn column in DisplayLayout.Bands[0].Columns)
        {
          UltraGridColumn old;
          if (kept.TryGetValue(column.Key, out old))
          {
            column.Header.Caption = old.Header.Caption;
            column.Hidden = old.Hidden;
            column.ExcludeFromColumnChooser = old.ExcludeFromColumnChooser;
            column.CellActivation = old.CellActivation;
            column.Column.Width = old.Column.Width;
          }
        }
        DisplayLayout.ApplyLook();
      }
    }

    public UltraGridRow ActiveRow
    {
      get { return View.CurrentRow == null ? null : Rows[View.CurrentRow.Index]; }
      set
      {
        DataGridViewCell first = value == null ? null
          : View.Rows[value.Index].Cells.Cast<DataGridViewCell>().FirstOrDefault(cell => cell.Visible);
        if (first != null)
        {
          View.CurrentCell = first;
        }
      }
    }

    /// <summary>
    /// Only counts; while an update runs no selection change is reported. Callers may call it
    /// from another thread, so it does not touch the control.
    /// </summary>
    public void BeginUpdate()
    {
      _updateLevel++;
    }

    public void EndUpdate()
    {
      _updateLevel = Math.Max(0, _updateLevel - 1);
    }

    public void BeginInit()
    {
    }

    public void EndInit()
    {
    }

    /// <summary>
    /// Shows a dialog with a check box for each column that is not excluded from it; the checked
    /// columns are shown, the others hidden.
    /// </summary>
    public void ShowColumnChooser(string caption, bool showBandSelector)
    {
      var dialog = new ColumnChooserDialog { Text = caption };
      var columns = DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>()
        .Where(column => column.ExcludeFromColumnChooser != ExcludeFromColumnChooser.True).ToList();
      dialog.ColumnChooserControl.Fill(columns);
      BeforeColumnChooserDisplayed?.Invoke(this, new BeforeColumnChooserDisplayedEventArgs(dialog));
      dialog.ShowDialog(FindForm());
      dialog.ColumnChooserControl.Apply(columns);
      if (dialog.DisposeOnClose != DefaultableBoolean.False)
      {
        dialog.Dispose();
      }
    }

    private UIElement ElementAt(Point location)
    {
      DataGridView.HitTestInfo hit = View.HitTest(location.X, location.Y);
      switch (hit.Type)
      {
        case DataGridViewHitTestType.ColumnHeader:
          return new UIElement(DisplayLayout.Bands[0].Columns[hit.ColumnIndex].Header);
        case DataGridViewHitTestType.Cell:
          UltraGridRow row = Rows[hit.RowIndex];
          return new UIElement(row.Cells[View.Columns[hit.ColumnIndex].DataPropertyName], row);
        case DataGridViewHitTestType.RowHeader:
          return new UIElement(Rows[hit.RowIndex]);
        default:
          return new UIElement();
      }
    }
  }
}
