/*
 * Stand-in for Aspose.Words: the size of a rendered page in points.
 */
namespace Aspose.Words
{
  public class PageInfo
  {
    public float WidthInPoints { get { throw Engine.NotRebuilt(); } }
    public float HeightInPoints { get { throw Engine.NotRebuilt(); } }
  }
}
