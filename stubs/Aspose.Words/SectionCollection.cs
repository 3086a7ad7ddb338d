/*
 * Stand-in for Aspose.Words: the sections of a document.
 */
namespace Aspose.Words
{
  public class SectionCollection
  {
    public void Clear() { throw Engine.NotRebuilt(); }
  }
}
