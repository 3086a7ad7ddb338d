/*
 * Stand-in for Aspose.Email: loading a message from EML.
 */
namespace Aspose.Email
{
  public class EmlLoadOptions : LoadOptions
  {
  }
}
