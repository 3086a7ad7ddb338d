/*
 * An interval a notification can repeat in: its name and its length in seconds.
 */
namespace PeldeRel.Notification.Interface
{
    public interface ITaskInterval
    {
        string Name { get; }

        int Value { get; }
    }
}
