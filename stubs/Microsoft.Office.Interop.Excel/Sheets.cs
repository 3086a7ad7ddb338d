/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.Sheets): the worksheets of a
 * workbook.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public interface Sheets : IEnumerable
    {
        int Count { get; }
    }
}
