/*
 * Stand-in for the selection of the host grid (Torderel.Framework.Windows.Controls.Selection): its
 * rows in their order in the grid
 * (see GridSelection).
 */
using System.Collections.Generic;

namespace Torderel.Framework.Windows.Controls
{
    public class Selection : GridSelection
    {
        public Selection(IList<GridRow> rows) : base(rows)
        {
        }
    }
}
