/*
 * Stand-in for Aspose.Slides: the slides of a presentation.
 */
namespace Aspose.Slides
{
  public class SlideCollection
  {
    public int Count { get { throw Engine.NotRebuilt(); } }
  }
}
