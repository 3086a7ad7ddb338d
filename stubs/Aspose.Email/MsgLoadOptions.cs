/*
 * Stand-in for Aspose.Email: loading a message from MSG, with the text encoding to prefer; plain
 * data.
 */
using System.Text;

namespace Aspose.Email
{
  public class MsgLoadOptions : LoadOptions
  {
    public Encoding PrefferedTextEncoding { get; set; }
  }
}
