/*
 * Stand-in for the host's search box of a grid (Torderel.Framework.Windows.Controls
 * .IGridSearchSmartPart): the grid it searches, the columns it looks in, its prompt, and which of
 * its search kinds (go-to, group-by, complex search) are offered.
 */
namespace Torderel.Framework.Windows.Controls
{
    public interface IGridSearchSmartPart
    {
        string Prompt { get; set; }

        bool IsGotoSearchEnabled { get; set; }

        bool GroupByActive { get; set; }

        bool GroupByVisible { get; set; }

        bool ComplexSearchActive { get; set; }

        bool ComplexSearchVisible { get; set; }

        void SetTextSearchableAdaptee(ExtendedGrid grid);

        void SetSearchColumnKeys(string[] columnKeys);
    }
}
