/*
 * Stand-in for Aspose.Email: the HTML format options the program names.
 */
namespace Aspose.Email
{
  public enum HtmlFormatOptions
  {
    None,
    WriteCompleteEmailAddress
  }
}
