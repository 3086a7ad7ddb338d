/*
 * A notification that runs after the logon to the workplace: Delay seconds after it, then every
 * Interval seconds (0: once).
 */
namespace PeldeRel.Notification.Interface
{
    public interface ILogonTrigger : ITrigger
    {
        int Delay { get; set; }

        int Interval { get; set; }
    }
}
