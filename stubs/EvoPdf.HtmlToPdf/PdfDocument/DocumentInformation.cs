/*
 * Stand-in for EvoPdf HtmlToPdf: the information fields of a document; plain data.
 */
namespace EvoPdf.HtmlToPdf.PdfDocument
{
  public class DocumentInformation
  {
    public string Author { get; set; }
  }
}
