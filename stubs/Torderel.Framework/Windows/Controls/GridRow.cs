/*
 * Stand-in for a row of the host grid (Torderel.Framework.Windows.Controls.GridRow): its position,
 * the object it shows, its cells and their values and texts, its font style, height and
 * selection; activating it makes it the grid's current row.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class GridRow
    {
        private readonly DataGridViewRow row;

        internal GridRow(DataGridViewRow row)
        {
            this.row = row;
        }

        public int Index => row.Index;

        public object BindedObject => row.DataBoundItem;

        public bool IsAddRow => row.IsNewRow;

        public int Height => row.Height;

        public bool Selected
        {
            get { return row.Selected; }
            set { row.Selected = value; }
        }

        public IList<GridCell> GridCells => row.Cells.Cast<DataGridViewCell>().Select(cell => new GridCell(cell)).ToList();

        /// <summary>Makes the row the grid's current row (its first visible cell current) and selects it.</summary>
        public void Activate()
        {
            var grid = row.DataGridView;
            var cell = row.Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
            if (grid == null || cell == null)
                return;
            grid.CurrentCell = cell;
            row.Selected = true;
        }

        public string GetCellText(GridColumn column)
        {
            var platformColumn = column.PlatformObject as DataGridViewColumn;
            return platformColumn == null ? string.Empty : System.Convert.ToString(row.Cells[platformColumn.Index].FormattedValue);
        }

        public object GetCellValue(GridColumn column)
        {
            var platformColumn = column.PlatformObject as DataGridViewColumn;
            return platformColumn == null ? null : row.Cells[platformColumn.Index].Value;
        }

        public bool Bold
        {
            get { return (Font.Style & FontStyle.Bold) != 0; }
            set { SetStyle(FontStyle.Bold, value); }
        }

        public bool Italic
        {
            get { return (Font.Style & FontStyle.Italic) != 0; }
            set { SetStyle(FontStyle.Italic, value); }
        }

        public bool Strikeout
        {
            get { return (Font.Style & FontStyle.Strikeout) != 0; }
            set { SetStyle(FontStyle.Strikeout, value); }
        }

        public bool Underline
        {
            get { return (Font.Style & FontStyle.Underline) != 0; }
            set { SetStyle(FontStyle.Underline, value); }
        }

        private Font Font => row.DefaultCellStyle.Font ?? row.DataGridView?.DefaultCellStyle.Font ?? Control.DefaultFont;

        private void SetStyle(FontStyle style, bool on)
        {
            row.DefaultCellStyle.Font = new Font(Font, on ? Font.Style | style : Font.Style & ~style);
        }
    }
}
