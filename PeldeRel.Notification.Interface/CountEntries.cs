/*
 * Counts the entries an executable filter finds in the part of the archive the criteria name.
 */
namespace PeldeRel.Notification.Interface
{
    public delegate int CountEntries(object executableFilter, FilterByCriteria criteria);
}
