/*
 * Stand-in for EvoPdf HtmlToPdf: page margins in points; plain data.
 */
namespace EvoPdf.HtmlToPdf.PdfDocument
{
  public class Margins
  {
    public Margins(float left, float right, float top, float bottom)
    {
      Left = left;
      Right = right;
      Top = top;
      Bottom = bottom;
    }

    public float Left { get; }
    public float Right { get; }
    public float Top { get; }
    public float Bottom { get; }
  }
}
