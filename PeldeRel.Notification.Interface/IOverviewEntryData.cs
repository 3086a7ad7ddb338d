/*
 * The data of an explorer entry (a context folder).
 */
namespace PeldeRel.Notification.Interface
{
    public interface IOverviewEntryData
    {
    }
}
