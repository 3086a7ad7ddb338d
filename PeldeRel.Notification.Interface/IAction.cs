/*
 * What a notification runs when it is due.
 */
namespace PeldeRel.Notification.Interface
{
    public interface IAction
    {
    }
}
