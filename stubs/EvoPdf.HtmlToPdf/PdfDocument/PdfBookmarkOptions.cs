/*
 * Stand-in for EvoPdf HtmlToPdf: which HTML elements become bookmarks; plain data.
 */
namespace EvoPdf.HtmlToPdf.PdfDocument
{
  public class PdfBookmarkOptions
  {
    public string[] HtmlElementSelectors { get; set; }
  }
}
