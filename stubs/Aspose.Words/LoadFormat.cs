/*
 * Stand-in for Aspose.Words: the formats a document is loaded from that the program names.
 */
namespace Aspose.Words
{
  public enum LoadFormat
  {
    Auto,
    Html,
    Mhtml
  }
}
