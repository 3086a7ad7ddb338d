/*
 * Stand-in for Aspose.Slides: a text frame of a slide; the program reads its plain text.
 */
namespace Aspose.Slides
{
  public interface ITextFrame
  {
    string Text { get; }
  }
}
