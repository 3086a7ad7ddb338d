/*
 * The presentation of an explorer subentry that can show how many entries its filter finds.
 */
namespace PeldeRel.Notification.Interface
{
    public interface IOverviewSubentryPresentation
    {
    }
}
