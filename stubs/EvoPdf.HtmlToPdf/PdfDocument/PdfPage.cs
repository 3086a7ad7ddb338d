/*
 * Stand-in for EvoPdf HtmlToPdf: a page and the elements put on it.
 */
using System.Collections.Generic;

namespace EvoPdf.HtmlToPdf.PdfDocument
{
  public class PdfPage
  {
    private readonly List<HtmlToPdfElement> _elements = new List<HtmlToPdfElement>();

    internal PdfPage(PageSize pageSize, Margins margins, PdfPageOrientation orientation)
    {
      PageSize = pageSize;
      Margins = margins;
      Orientation = orientation;
    }

    public PageSize PageSize { get; }
    public Margins Margins { get; }
    public PdfPageOrientation Orientation { get; }

    /// <summary>
    /// Only keeps the element in a list; the library lays it out on the page.
    /// </summary>
    public void AddElement(HtmlToPdfElement element)
    {
      _elements.Add(element);
    }
  }
}
