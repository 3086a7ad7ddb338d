/*
 * Stand-in for EvoPdf HtmlToPdf: the compression levels the program names.
 */
namespace EvoPdf.HtmlToPdf
{
  public enum PdfCompressionLevel
  {
    NoCompression,
    Normal
  }
}
