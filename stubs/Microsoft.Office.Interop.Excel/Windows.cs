/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.Windows): the windows of a
 * workbook.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public interface Windows : IEnumerable
    {
        int Count { get; }
    }
}
