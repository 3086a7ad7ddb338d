/*
 * Stand-in for the host grid's matching of a typed text with a cell of a column
 * (Torderel.Framework.Windows.Controls.IGridCellTextComparer).
 */
namespace Torderel.Framework.Windows.Controls
{
    public interface IGridCellTextComparer
    {
        GridCellTextComparerResult Compare(GridCell gridCell, string searchText);
    }
}
