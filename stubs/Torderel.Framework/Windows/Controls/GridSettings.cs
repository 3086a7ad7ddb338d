/*
 * Stand-in for the saved layout of a host grid (Torderel.Framework.Windows.Controls.GridSettings):
 * the key, width, visibility and position of each column of the shown rows, as the grid's
 * SaveSettings takes them and LoadSettings gives them back; Copy is a copy of its own.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torderel.Framework.Windows.Controls
{
    public class GridSettings
    {
        public List<GridColumnSettings> Columns { get; set; } = new List<GridColumnSettings>();

        public GridSettings Copy()
        {
            return new GridSettings
            {
                Columns = Columns.Select(column => new GridColumnSettings { Key = column.Key, Width = column.Width, Visible = column.Visible, Position = column.Position }).ToList()
            };
        }
    }
}
