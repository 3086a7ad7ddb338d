/*
 * Stand-in for Aspose.Email: options of saving a message as HTML; plain data.
 */
namespace Aspose.Email
{
  public class HtmlSaveOptions : SaveOptions
  {
    public HtmlSaveOptions()
    {
      MailMessageSaveType = MailMessageSaveType.HtmlFormat;
    }

    public bool EmbedResources { get; set; }
    public HtmlFormatOptions HtmlFormatOptions { get; set; }
  }
}
