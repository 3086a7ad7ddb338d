/*
 * Stand-in for the base of the host grid's text comparers (Torderel.Framework.Windows.Controls
 * .AbstractGridCellTextComparer): a cell matches by its value and formatted value, hidden columns
 * included unless IgnoreHiddenColumn.
 */
namespace Torderel.Framework.Windows.Controls
{
    public abstract class AbstractGridCellTextComparer : IGridCellTextComparer
    {
        public bool IgnoreHiddenColumn { get; set; }

        public abstract bool Compare(string normalizedValue, string normalizedFormattedValue, string normalizedSearchText);

        public abstract GridCellTextComparerResult Compare(GridCell gridCell, string searchText);
    }
}
