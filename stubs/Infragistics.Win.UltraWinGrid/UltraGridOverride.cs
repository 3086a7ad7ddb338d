/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the settings of the grid or a band that override
 * the defaults; plain data, read by the layout.
 */
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
  /// <summary>
  /// Plain values with no effect here; only GroupByRowAppearance and SelectedRowAppearance start
  /// non-null, while Infragistics creates each appearance when it is first read.
  /// </summary>
  public class UltraGridOverride
  {
    public Appearance ActiveCellAppearance { get; set; }
    public Appearance ActiveRowAppearance { get; set; }
    public Appearance CardAreaAppearance { get; set; }
    public Appearance CellAppearance { get; set; }
    public Appearance GroupByRowAppearance { get; set; } = new Appearance();
    public Appearance HeaderAppearance { get; set; }
    public Appearance RowAlternateAppearance { get; set; }
    public Appearance RowAppearance { get; set; }
    public Appearance SelectedRowAppearance { get; set; } = new Appearance();
    public Appearance TemplateAddRowAppearance { get; set; }
    public AllowAddNew AllowAddNew { get; set; }
    public DefaultableBoolean AllowDelete { get; set; }
    public DefaultableBoolean AllowUpdate { get; set; }
    public UIElementBorderStyle BorderStyleCell { get; set; }
    public UIElementBorderStyle BorderStyleRow { get; set; }
    public CellClickAction CellClickAction { get; set; }
    public int CellPadding { get; set; }
    public string GroupByRowDescriptionMask { get; set; }
    public HeaderClickAction HeaderClickAction { get; set; }
    public HeaderStyle HeaderStyle { get; set; }
    public DefaultableBoolean RowSelectors { get; set; }
    public SelectType SelectTypeCell { get; set; }
    public SelectType SelectTypeCol { get; set; }
    public SelectType SelectTypeRow { get; set; }
    public SupportDataErrorInfo SupportDataErrorInfo { get; set; }
  }
}
