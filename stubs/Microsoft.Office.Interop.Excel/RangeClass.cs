/*
 * Stand-in for a cell of an Excel worksheet: its row and column, its value and text, the next cell
 * of its row, the cell at a row and column counted from it, and activating it (it becomes the
 * worksheet's active cell and the selection).
 */
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public sealed class RangeClass : Range
    {
        private readonly WorksheetClass sheet;

        internal RangeClass(WorksheetClass sheet, int row, int column)
        {
            this.sheet = sheet;
            Row = row;
            Column = column;
        }

        public int Row { get; }

        public int Column { get; }

        public int Count => 1;

        public object Text => System.Convert.ToString(Value2) ?? string.Empty;

        public object Value2
        {
            get => sheet.Values.TryGetValue((Row, Column), out var value) ? value : null;
            set
            {
                sheet.Values[(Row, Column)] = value;
                sheet.Workbook.Change();
            }
        }

        public Range Next => new RangeClass(sheet, Row, Column + 1);

        public Range this[object RowIndex, object ColumnIndex = null] =>
            new RangeClass(sheet, Row + System.Convert.ToInt32(RowIndex) - 1, Column + System.Convert.ToInt32(ColumnIndex ?? 1) - 1);

        public object Activate()
        {
            sheet.ActiveCell = this;
            return true;
        }

        /// <summary>The next cell of a search; none, as the selection is one cell.</summary>
        public Range FindNext(object After = null)
        {
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            yield return this;
        }
    }
}
