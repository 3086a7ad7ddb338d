/*
 * Stand-in for Aspose.Email: an attachment of a message.
 */
using System.IO;

namespace Aspose.Email
{
  public class Attachment
  {
    public string Name { get { throw Engine.NotRebuilt(); } }
    public void Save(Stream stream) { throw Engine.NotRebuilt(); }
  }
}
