/*
 * Stand-in for Aspose.Words: builds a document by writing text and images into it. Every member
 * needs the engine and throws.
 */
namespace Aspose.Words
{
  public class DocumentBuilder
  {
    public DocumentBuilder() { throw Engine.NotRebuilt(); }
    public Document Document { get { throw Engine.NotRebuilt(); } }
    public void Write(string text) { throw Engine.NotRebuilt(); }
    public void Writeln(string text) { throw Engine.NotRebuilt(); }
    public object InsertImage(string fileName) { throw Engine.NotRebuilt(); }
  }
}
