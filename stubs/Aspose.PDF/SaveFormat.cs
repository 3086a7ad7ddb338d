/*
 * Stand-in for Aspose.PDF: the formats a document is saved in that the program names.
 */
namespace Aspose.Pdf
{
  public enum SaveFormat
  {
    Pdf,
    Xps
  }
}
