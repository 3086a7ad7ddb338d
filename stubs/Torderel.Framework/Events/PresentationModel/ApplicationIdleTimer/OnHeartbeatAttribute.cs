/*
 * Stand-in for the host framework's subscription mark Torderel.Framework.Events.PresentationModel.ApplicationIdleTimer.OnHeartbeatAttribute: the marked method
 * (object sender, IdleTimerEventArgs e) is called when the application idle service ticks while it is enabled.
 */
using Torderel.Framework.EventModel;

namespace Torderel.Framework.Events.PresentationModel.ApplicationIdleTimer
{
    public sealed class OnHeartbeatAttribute : EventSubscriptionAttribute
    {
        public const string EventTopic = "topic://Torderel.Framework.PresentationModel/ApplicationIdleTimer/Heartbeat";

        public OnHeartbeatAttribute()
            : base(EventTopic, ThreadOption.UserInterface)
        {
        }

        public OnHeartbeatAttribute(ThreadOption threadOption)
            : base(EventTopic, threadOption)
        {
        }
    }
}
