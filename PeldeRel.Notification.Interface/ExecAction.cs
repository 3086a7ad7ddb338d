/*
 * The check a notification runs (see IExecAction); a new one checks no filter yet.
 */
namespace PeldeRel.Notification.Interface
{
    public sealed class ExecAction : IExecAction
    {
        public string Argument { get; set; } = string.Empty;

        public string Argument2 { get; set; }
    }
}
