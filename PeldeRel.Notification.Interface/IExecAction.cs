/*
 * The check a notification runs: Argument lists the GUIDs of its filters, comma-separated;
 * Argument2 says whether it shows even when no new documents were found ("True"/"False").
 */
namespace PeldeRel.Notification.Interface
{
    public interface IExecAction : IAction
    {
        string Argument { get; set; }

        string Argument2 { get; set; }
    }
}
