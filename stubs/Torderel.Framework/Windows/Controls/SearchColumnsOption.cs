/*
 * Stand-in for which columns a grid combo box searches as the user types (Torderel.Framework.Windows.Controls.SearchColumnsOption).
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum SearchColumnsOption
    {
        SearchAll,
        DisplayMember,
        DisplayMemberAndValueMember,
        VisibleColumns,
        DisplayedColumns,
        Set
    }
}
