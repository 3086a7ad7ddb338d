/*
 * Stand-in for a worksheet of an Excel workbook: its name, its cells (values by row and column,
 * counted from 1; the active cell A1 at first) and its hyperlinks.
 */
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public sealed class WorksheetClass : Worksheet
    {
        internal WorksheetClass(WorkbookClass workbook, string name)
        {
            Workbook = workbook;
            Name = name;
            ActiveCell = new RangeClass(this, 1, 1);
            Hyperlinks = new HyperlinksClass(this);
        }

        public string Name { get; }

        public Range Cells => new RangeClass(this, 1, 1);

        public Hyperlinks Hyperlinks { get; }

        internal WorkbookClass Workbook { get; }

        internal RangeClass ActiveCell { get; set; }

        internal Dictionary<(int, int), object> Values { get; } = new Dictionary<(int, int), object>();
    }
}
