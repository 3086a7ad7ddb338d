/*
 * Stand-in for Aspose.PDF: collects the text of the pages it visits.
 */
namespace Aspose.Pdf.Text
{
  public class TextAbsorber
  {
    public string Text { get { throw Engine.NotRebuilt(); } }
  }
}
