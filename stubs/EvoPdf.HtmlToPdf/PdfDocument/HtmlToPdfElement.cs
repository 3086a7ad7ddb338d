/*
 * Stand-in for EvoPdf HtmlToPdf: an HTML text with its base URL and rendering settings; plain
 * data.
 */
namespace EvoPdf.HtmlToPdf.PdfDocument
{
  public class HtmlToPdfElement
  {
    public HtmlToPdfElement(string htmlString, string baseUrl)
    {
      HtmlString = htmlString;
      BaseUrl = baseUrl;
    }

    public string HtmlString { get; }
    public string BaseUrl { get; }
    public bool FitWidth { get; set; }
    public bool EmbedFonts { get; set; }
    public bool LiveUrlsEnabled { get; set; }
    public bool JavaScriptEnabled { get; set; }
    public PdfBookmarkOptions PdfBookmarkOptions { get; } = new PdfBookmarkOptions();
  }
}
