/*
 * Stand-in for Aspose.PDF: edits PDF files; the program only creates one.
 */
namespace Aspose.Pdf.Facades
{
  public class PdfFileEditor
  {
  }
}
