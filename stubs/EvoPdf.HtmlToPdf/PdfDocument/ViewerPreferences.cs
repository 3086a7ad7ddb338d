/*
 * Stand-in for EvoPdf HtmlToPdf: how a PDF viewer shows the document; plain data.
 */
namespace EvoPdf.HtmlToPdf.PdfDocument
{
  public class ViewerPreferences
  {
    public bool HideToolbar { get; set; }
  }
}
