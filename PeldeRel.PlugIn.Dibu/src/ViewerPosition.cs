/*
 * Mutable page number plus left, top, right and bottom edges locating an OCR value.
 */
namespace PeldeRel.PlugIn.Dibu
{
  public class ViewerPosition
  {
    public int Page { get; set; }
    public int Left { get; set; }
    public int Top { get; set; }
    public int Right { get; set; }
    public int Bottom { get; set; }
  }
}
