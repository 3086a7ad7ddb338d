/*
 * Stand-in for Infragistics.Win.UltraWinGrid: a band: the columns of the bound table and the
 * band's own settings.
 */
namespace Infragistics.Win.UltraWinGrid
{
  public class UltraGridBand
  {
    internal UltraGridBand(UltraGridLayout layout)
    {
      Layout = layout;
      Columns = new ColumnsCollection(this);
    }

    public UltraGridLayout Layout { get; }
    public ColumnsCollection Columns { get; }
    public UltraGridOverride Override { get; } = new UltraGridOverride();
  }
}
