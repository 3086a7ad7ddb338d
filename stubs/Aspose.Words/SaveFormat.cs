/*
 * Stand-in for Aspose.Words: the formats a document is saved in that the program names.
 */
namespace Aspose.Words
{
  public enum SaveFormat
  {
    Doc,
    Pdf,
    Xps,
    Tiff,
    Text
  }
}
