/*
 * Stand-in for Aspose.Email: how a message is saved: the save type, and the default HTML and
 * MHTML options; plain data.
 */
namespace Aspose.Email
{
  public class SaveOptions
  {
    public MailMessageSaveType MailMessageSaveType { get; set; }

    public static SaveOptions CreateSaveOptions(MailMessageSaveType saveType)
    {
      return saveType == MailMessageSaveType.HtmlFormat ? new HtmlSaveOptions() : new SaveOptions { MailMessageSaveType = saveType };
    }

    public static HtmlSaveOptions DefaultHtml
    {
      get { return new HtmlSaveOptions(); }
    }

    public static SaveOptions DefaultMhtml
    {
      get { return new SaveOptions { MailMessageSaveType = MailMessageSaveType.MHtmlFormat }; }
    }
  }
}
