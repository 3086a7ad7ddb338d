/*
 * Stand-in for Aspose.Cells: options of rendering a workbook to images; plain data.
 */
using System.Drawing.Imaging;

namespace Aspose.Cells.Rendering
{
  public class ImageOrPrintOptions
  {
    public SaveFormat SaveFormat { get; set; }
    public ImageFormat ImageFormat { get; set; }
    public TiffCompression TiffCompression { get; set; }
  }
}
