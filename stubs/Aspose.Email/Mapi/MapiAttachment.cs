/*
 * Stand-in for Aspose.Email: an attachment of a MAPI message.
 */
using System.IO;

namespace Aspose.Email.Mapi
{
  /// <summary>
  /// Every member throws NotSupportedException in this stub, unlike Aspose.Email, where the
  /// attachment returns its names, extension and bytes and saves its content to a stream.
  /// </summary>
  public class MapiAttachment
  {
    public string FileName { get { throw Engine.NotRebuilt(); } }
    public string LongFileName { get { throw Engine.NotRebuilt(); } }
    public string DisplayName { get { throw Engine.NotRebuilt(); } }
    public string Extension { get { throw Engine.NotRebuilt(); } }
    public byte[] BinaryData { get { throw Engine.NotRebuilt(); } }
    public void Save(Stream stream) { throw Engine.NotRebuilt(); }
  }
}
