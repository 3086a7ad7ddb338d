/*
 * When a notification runs: its kind (Type, "LogonTrigger" or "CalendarTrigger"), the schedule
 * mode it belongs to (Tag) and whether it is in force.
 */
namespace PeldeRel.Notification.Interface
{
    public interface ITrigger
    {
        string Type { get; }

        string Tag { get; set; }

        bool Enabled { get; set; }
    }
}
