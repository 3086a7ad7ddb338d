/*
 * Stand-in for the selection of the host grid (Torderel.Framework.Windows.Controls.Selection): its
 * rows in their order in the grid.
 */
using System.Collections.Generic;

namespace Torderel.Framework.Windows.Controls
{
    public class Selection
    {
        public Selection(IList<GridRow> rows)
        {
            Rows = rows;
        }

        public IList<GridRow> Rows { get; }
    }
}
