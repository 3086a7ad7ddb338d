/*
 * Stand-in for the host framework's application idle service (Torderel.Framework.PresentationModel
 * .IApplicationIdleService): while enabled it fires the heartbeat topic every IdleInterval
 * milliseconds on the user-interface thread.
 */
namespace Torderel.Framework.PresentationModel
{
    public interface IApplicationIdleService
    {
        bool Enabled { get; set; }

        int IdleInterval { get; set; }
    }
}
