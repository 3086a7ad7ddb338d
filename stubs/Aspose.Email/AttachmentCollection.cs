/*
 * Stand-in for Aspose.Email: the attachments of a message.
 */
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Email
{
  public class AttachmentCollection : IEnumerable<Attachment>
  {
    public int Count { get { throw Engine.NotRebuilt(); } }
    public IEnumerator<Attachment> GetEnumerator() { throw Engine.NotRebuilt(); }
    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
  }
}
