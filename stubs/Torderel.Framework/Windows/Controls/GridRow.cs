/*
 * Stand-in for a row of the host grid (Torderel.Framework.Windows.Controls.GridRow): its position,
 * the object it shows, its cell values and its font style.
 */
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
