/*
 * Stand-in for PDFTron PDFNet: a page of a document.
 */
namespace pdftron.PDF
{
  public class Page
  {
  }
}
