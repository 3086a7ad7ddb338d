/*
 * Stand-in for Aspose.PDF: loading a document from XPS.
 */
namespace Aspose.Pdf
{
  public class XpsLoadOptions : LoadOptions
  {
  }
}
