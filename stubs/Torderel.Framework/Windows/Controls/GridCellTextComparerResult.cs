/*
 * Stand-in for the result of matching a typed text with a cell of the host grid
 * (Torderel.Framework.Windows.Controls.GridCellTextComparerResult): the cell, the text and the
 * distance (0 for a hit).
 */
namespace Torderel.Framework.Windows.Controls
{
    public class GridCellTextComparerResult
    {
        public GridCellTextComparerResult(GridCell gridCell, string searchText, decimal distance)
        {
            GridCell = gridCell;
            SearchText = searchText;
            Distance = distance;
        }

        public GridCell GridCell { get; }

        public string SearchText { get; }

        public decimal Distance { get; }
    }
}
