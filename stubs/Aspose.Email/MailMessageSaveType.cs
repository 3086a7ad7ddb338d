/*
 * Stand-in for Aspose.Email: the save types of a message the program names.
 */
namespace Aspose.Email
{
  public sealed class MailMessageSaveType
  {
    private readonly string _name;

    private MailMessageSaveType(string name)
    {
      _name = name;
    }

    public static readonly MailMessageSaveType HtmlFormat = new MailMessageSaveType("HtmlFormat");
    public static readonly MailMessageSaveType MHtmlFormat = new MailMessageSaveType("MHtmlFormat");

    public override string ToString()
    {
      return _name;
    }
  }
}
