/*
 * Stand-in for Aspose.Email: the recipients of a message.
 */
namespace Aspose.Email
{
  public class MailAddressCollection
  {
    public override string ToString() { throw Engine.NotRebuilt(); }
  }
}
