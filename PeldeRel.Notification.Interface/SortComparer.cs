/*
 * The comparer a sorted column uses: the grid's standard one, or numbers before text.
 */
namespace PeldeRel.Notification.Interface
{
    public enum SortComparer
    {
        Standard,
        NumericAndAlphanumeric
    }
}
