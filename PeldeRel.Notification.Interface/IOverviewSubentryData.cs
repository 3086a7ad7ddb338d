/*
 * The data of an explorer subentry (a folder or a filter).
 */
namespace PeldeRel.Notification.Interface
{
    public interface IOverviewSubentryData
    {
    }
}
