/*
 * Stand-in for Aspose.Email: a message in the MAPI model (read from an MSG file; body and
 * attachments). Every member needs the engine and throws.
 */
using System.Collections.Generic;

namespace Aspose.Email.Mapi
{
  public class MapiMessage
  {
    public static MapiMessage FromFile(string fileName) { throw Engine.NotRebuilt(); }
    public string Body { get { throw Engine.NotRebuilt(); } }
    public List<MapiAttachment> Attachments { get { throw Engine.NotRebuilt(); } }
  }
}
