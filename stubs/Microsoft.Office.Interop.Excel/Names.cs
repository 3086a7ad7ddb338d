/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.Names): the defined names of a
 * workbook.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public interface Names : IEnumerable
    {
        int Count { get; }

        Name Item(object Index = null, object IndexLocal = null, object RefersTo = null);
    }
}
