/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.Hyperlinks): the hyperlinks of a
 * document: their number and adding one at a range.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public interface Hyperlinks : IEnumerable
    {
        int Count { get; }

        Hyperlink Add(object Anchor, object Address = null, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null, object Target = null);
    }
}
