/*
 * Stand-in for the selection of the host grid as its events report it (Torderel.Framework.Windows
 * .Controls.GridSelection): its rows in their order in the grid.
 */
using System.Collections.Generic;

namespace Torderel.Framework.Windows.Controls
{
    public class GridSelection
    {
        public GridSelection(IList<GridRow> rows)
        {
            Rows = rows;
        }

        public IList<GridRow> Rows { get; }
    }
}
