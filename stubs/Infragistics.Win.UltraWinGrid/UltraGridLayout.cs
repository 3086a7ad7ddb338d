/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the layout of a grid: its look, its band with the
 * columns, the element under the mouse, and the saving and loading of the column layout (key,
 * width, visibility and position of each column) as XML. Of the look, the row selection, row
 * selectors, read-only state, row errors and the selected and alternate row colours reach the
 * DataGridView.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
  public class UltraGridLayout
  {
    internal UltraGridLayout(UltraGrid grid)
    {
      Grid = grid;
      Bands = new BandsCollection(this);
    }

    public UltraGrid Grid { get; }
    public BandsCollection Bands { get; }
    public UIElement UIElement { get; } = new UIElement();
    public Appearance Appearance { get; set; } = new Appearance();
    public UIElementBorderStyle BorderStyle { get; set; }
    public DefaultableBoolean CaptionVisible { get; set; }
    public Color DefaultSelectedBackColor { get; set; }
    public GroupByBox GroupByBox { get; } = new GroupByBox();
    public int MaxColScrollRegions { get; set; }
    public int MaxRowScrollRegions { get; set; }
    public UltraGridOverride Override { get; } = new UltraGridOverride();
    public ScrollBounds ScrollBounds { get; set; }
    public ScrollStyle ScrollStyle { get; set; }
    public ViewStyleBand ViewStyleBand { get; set; }

    /// <summary>
    /// Makes the file's folder if it is missing (under Mono the per-user configuration folder that
    /// the program names is not the one its settings are saved in).
    /// </summary>
    public void SaveAsXml(string fileName)
    {
      Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
      new XElement("GridLayout", Bands[0].Columns.Cast<UltraGridColumn>().Select(column =>
        new XElement("Column",
          new XAttribute("Key", column.Key),
          new XAttribute("Width", column.Column.Width),
          new XAttribute("Hidden", column.Hidden),
          new XAttribute("Position", column.Column.DisplayIndex)))).Save(fileName);
    }

    public void LoadFromXml(string fileName)
    {
      XElement layout = XElement.Load(fileName);
      foreach (XElement saved in layout.Elements("Column").OrderBy(saved => (int)saved.Attribute("Position")))
      {
        UltraGridColumn column = Bands[0].Columns[(string)saved.Attribute("Key")];
        if (column == null)
        {
          continue;
        }
        column.Column.Width = (int)saved.Attribute("Width");
        column.Hidden = (bool)saved.Attribute("Hidden");
        column.Column.DisplayIndex = Math.Min((int)saved.Attribute("Position"), Grid.View.Columns.Count - 1);
      }
    }

    internal void ApplyLook()
    {
      DataGridView view = Grid?.View;
      if (view == null)
      {
        return;
      }
      UltraGridOverride band = Bands[0].Override;
      bool multiSelect = Override.SelectTypeRow == SelectType.Extended;
      if (view.MultiSelect != multiSelect)
      {
        view.MultiSelect = multiSelect;
      }
      view.RowHeadersVisible = Override.RowSelectors != DefaultableBoolean.False;
      view.ShowRowErrors = Override.SupportDataErrorInfo == SupportDataErrorInfo.RowsOnly;
      SetColor(view.DefaultCellStyle, Override.SelectedRowAppearance.BackColor.IsEmpty ? DefaultSelectedBackColor : Override.SelectedRowAppearance.BackColor);
      Color alternate = Override.RowAlternateAppearance?.BackColor ?? Color.Empty;
      if (!alternate.IsEmpty && view.AlternatingRowsDefaultCellStyle.BackColor != alternate)
      {
        view.AlternatingRowsDefaultCellStyle.BackColor = alternate;
      }
    }

    private static void SetColor(DataGridViewCellStyle style, Color selected)
    {
      if (!selected.IsEmpty && style.SelectionBackColor != selected)
      {
        style.SelectionBackColor = selected;
        style.SelectionForeColor = Color.Black;
      }
    }
  }
}
