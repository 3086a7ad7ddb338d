/*
 * Stand-in for Aspose.Email: a mail address with its display name.
 */
namespace Aspose.Email
{
  public class MailAddress
  {
    public string Address { get { throw Engine.NotRebuilt(); } }
    public string DisplayName { get { throw Engine.NotRebuilt(); } }
  }
}
