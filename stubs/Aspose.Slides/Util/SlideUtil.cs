/*
 * Stand-in for Aspose.Slides: helpers over a presentation; the program collects its text frames.
 * It needs the engine and throws.
 */
namespace Aspose.Slides.Util
{
  public static class SlideUtil
  {
    public static ITextFrame[] GetAllTextFrames(Presentation pres, bool withMasters) { throw Engine.NotRebuilt(); }
  }
}
