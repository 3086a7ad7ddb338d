/*
 * Stand-in for EvoPdf HtmlToPdf: the page orientations the program names.
 */
namespace EvoPdf.HtmlToPdf
{
  public enum PdfPageOrientation
  {
    Portrait,
    Landscape
  }
}
