/*
 * Where a filter's entries are counted.
 */
namespace PeldeRel.Notification.Interface
{
    public enum FilterByCriteria
    {
        FilterArchive
    }
}
