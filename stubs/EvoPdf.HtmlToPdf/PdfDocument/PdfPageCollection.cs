/*
 * Stand-in for EvoPdf HtmlToPdf: the pages of a document.
 */
using System.Collections.Generic;

namespace EvoPdf.HtmlToPdf.PdfDocument
{
  public class PdfPageCollection
  {
    private readonly List<PdfPage> _pages = new List<PdfPage>();

    public int Count => _pages.Count;

    public PdfPage AddNewPage(PageSize pageSize, Margins margins, PdfPageOrientation orientation)
    {
      var page = new PdfPage(pageSize, margins, orientation);
      _pages.Add(page);
      return page;
    }
  }
}
