/*
 * Stand-in for the arguments of an event of a row of the host grid (Torderel.Framework.Windows
 * .Controls.RowEventArgs): the row (also named CurrentRow).
 */
using System;

namespace Torderel.Framework.Windows.Controls
{
    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(GridRow row)
        {
            Row = row;
        }

        public GridRow Row { get; }

        public GridRow CurrentRow => Row;
    }
}
