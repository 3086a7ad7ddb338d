/*
 * Stand-in for a cell of the host grid (Torderel.Framework.Windows.Controls.GridCell): its value,
 * and for a cell of the shown rows its column's key, its text, colour, image placement and
 * whether it can be edited (written through to the DataGridView cell).
 */
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class GridCell
    {
        private readonly DataGridViewCell cell;
        private readonly object value;

        public GridCell(object value)
        {
            this.value = value;
        }

        internal GridCell(DataGridViewCell cell)
        {
            this.cell = cell;
        }

        public object Value => cell != null ? cell.Value : value;

        public string ColumnKey => cell == null ? null
            : string.IsNullOrEmpty(cell.OwningColumn.DataPropertyName) ? cell.OwningColumn.Name : cell.OwningColumn.DataPropertyName;

        public string Text => cell != null ? System.Convert.ToString(cell.FormattedValue) : System.Convert.ToString(value);

        public Color ForeColor
        {
            get { return cell?.Style.ForeColor ?? Color.Empty; }
            set
            {
                if (cell != null)
                    cell.Style.ForeColor = value;
            }
        }

        public Alignment ImageAlignment { get; set; }

        public VerticalAlignment ImageVAlignment { get; set; }

        public Activation Activation
        {
            get { return cell != null && cell.ReadOnly ? Activation.NoEdit : Activation.AllowEdit; }
            set
            {
                if (cell != null)
                    cell.ReadOnly = value != Activation.AllowEdit;
            }
        }
    }
}
