/*
 * Stand-in for Aspose.Words: how a document is loaded (its format and text encoding); plain data.
 */
using System.Text;

namespace Aspose.Words
{
  public class LoadOptions
  {
    public LoadFormat LoadFormat { get; set; }
    public Encoding Encoding { get; set; }
  }
}
