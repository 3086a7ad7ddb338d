/*
 * Stand-in for Aspose.Slides: options of saving a presentation as PDF; plain data.
 */
namespace Aspose.Slides.Export
{
  public class PdfOptions
  {
    public PdfCompliance Compliance { get; set; }
    public PdfTextCompression TextCompression { get; set; }
    public int JpegQuality { get; set; }
    public bool SaveMetafilesAsPng { get; set; }
  }
}
