/*
 * Stand-in for Aspose.PDF: how a document is loaded.
 */
namespace Aspose.Pdf
{
  public abstract class LoadOptions
  {
  }
}
