/*
 * Stand-in for EvoPdf HtmlToPdf: page sizes in points; the program names A4.
 */
namespace EvoPdf.HtmlToPdf.PdfDocument
{
  public class PageSize
  {
    public static readonly PageSize A4 = new PageSize(595, 842);

    public PageSize(float width, float height)
    {
      Width = width;
      Height = height;
    }

    public float Width { get; }
    public float Height { get; }
  }
}
