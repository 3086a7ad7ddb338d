/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.Hyperlinks): the hyperlinks of
 * a worksheet: their number and adding one at a cell.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public interface Hyperlinks : IEnumerable
    {
        int Count { get; }

        object Add(object Anchor, string Address, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null);
    }
}
