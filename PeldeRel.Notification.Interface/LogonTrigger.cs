/*
 * A notification's run after the logon (see ILogonTrigger); new ones are in force.
 */
namespace PeldeRel.Notification.Interface
{
    public sealed class LogonTrigger : ILogonTrigger
    {
        public string Type => "LogonTrigger";

        public string Tag { get; set; }

        public bool Enabled { get; set; } = true;

        public int Delay { get; set; }

        public int Interval { get; set; }
    }
}
