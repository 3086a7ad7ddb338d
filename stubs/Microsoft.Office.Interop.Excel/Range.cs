/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.Range): a cell or range of
 * cells: its position, its text, the next cell, activating it and the cell at a row and column of
 * it.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public interface Range : IEnumerable
    {
        int Row { get; }

        int Column { get; }

        int Count { get; }

        object Text { get; }

        object Value2 { get; set; }

        Range Next { get; }

        Range this[object RowIndex, object ColumnIndex = null] { get; }

        object Activate();
    }
}
