/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the box for grouping by columns; grouping is not
 * rebuilt, so its settings are plain data.
 */
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
  public class GroupByBox
  {
    public Appearance Appearance { get; set; }
    public Appearance BandLabelAppearance { get; set; }
    public UIElementBorderStyle BorderStyle { get; set; }
    public string Prompt { get; set; }
    public Appearance PromptAppearance { get; set; }
  }
}
