/*
 * Stand-in for a cell of the host grid (Torderel.Framework.Windows.Controls.GridCell): its value.
 */
namespace Torderel.Framework.Windows.Controls
{
    public class GridCell
    {
        public GridCell(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }
}
