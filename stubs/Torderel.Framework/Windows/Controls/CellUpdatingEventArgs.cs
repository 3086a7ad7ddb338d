/*
 * Stand-in for the arguments of the host grid's cell change before it is taken
 * (Torderel.Framework.Windows.Controls.CellUpdatingEventArgs): the cell, the new value, and
 * whether the change is refused.
 */
using System.ComponentModel;

namespace Torderel.Framework.Windows.Controls
{
    public class CellUpdatingEventArgs : CancelEventArgs
    {
        public CellUpdatingEventArgs(GridCell cell, object newValue)
        {
            Cell = cell;
            NewValue = newValue;
        }

        public GridCell Cell { get; }

        public GridCell CurrentCell => Cell;

        public object NewValue { get; }
    }
}
