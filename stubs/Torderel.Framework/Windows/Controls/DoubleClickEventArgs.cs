/*
 * Stand-in for the arguments of a double click on a row of the host grid
 * (Torderel.Framework.Windows.Controls.DoubleClickEventArgs): the row.
 */
using System;

namespace Torderel.Framework.Windows.Controls
{
    public class DoubleClickEventArgs : EventArgs
    {
        public DoubleClickEventArgs(GridRow currentRow)
        {
            CurrentRow = currentRow;
        }

        public GridRow CurrentRow { get; }
    }
}
