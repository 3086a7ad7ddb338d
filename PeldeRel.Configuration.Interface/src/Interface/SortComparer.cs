/*
 * Names the comparer a sortable column uses; IBetreff's BetreffExt uses
 * NumericAndAlphanumericSortComparer.
 */
namespace PeldeRel.Configuration.Interface
{
    public enum SortComparer
    {
        Default,
        NumericAndAlphanumericSortComparer,
        NumericAndAlphanumeric = NumericAndAlphanumericSortComparer,
        ClientTypeImageSortComparer,
        LawFileNumberComparer,
        PeriodTypeImageSortComparer
    }
}
