/*
 * Stand-in for Aspose.Slides: the PDF compliance levels the program names.
 */
namespace Aspose.Slides.Export
{
  public enum PdfCompliance
  {
    Pdf15
  }
}
