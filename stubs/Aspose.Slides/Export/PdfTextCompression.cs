/*
 * Stand-in for Aspose.Slides: the text compressions of saved PDFs the program names.
 */
namespace Aspose.Slides.Export
{
  public enum PdfTextCompression
  {
    None,
    Flate
  }
}
