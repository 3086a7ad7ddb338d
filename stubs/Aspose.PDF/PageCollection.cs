/*
 * Stand-in for Aspose.PDF: the pages of a document.
 */
using Aspose.Pdf.Text;

namespace Aspose.Pdf
{
  public class PageCollection
  {
    public int Count { get { throw Engine.NotRebuilt(); } }
    public void Add(PageCollection pages) { throw Engine.NotRebuilt(); }
    public void Accept(TextAbsorber absorber) { throw Engine.NotRebuilt(); }
  }
}
