/*
 * Stand-in for Aspose.Cells: the formats a workbook is saved in that the program names.
 */
namespace Aspose.Cells
{
  public enum SaveFormat
  {
    Pdf,
    Xps,
    Tiff,
    TabDelimited
  }
}
