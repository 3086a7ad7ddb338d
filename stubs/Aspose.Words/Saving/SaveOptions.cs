/*
 * Stand-in for Aspose.Words: options of saving a document.
 */
namespace Aspose.Words.Saving
{
  public abstract class SaveOptions
  {
  }
}
