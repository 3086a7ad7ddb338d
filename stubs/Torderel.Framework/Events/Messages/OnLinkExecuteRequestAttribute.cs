/*
 * Stand-in for the host framework's subscription mark Torderel.Framework.Events.Messages.OnLinkExecuteRequestAttribute: the marked method
 * (object sender, LinkExecuteRequestEventArgs e) is called when the user clicks a link in a shown message.
 */
using Torderel.Framework.EventModel;

namespace Torderel.Framework.Events.Messages
{
    public sealed class OnLinkExecuteRequestAttribute : EventSubscriptionAttribute
    {
        public const string EventTopic = "topic://Torderel.Framework.Messages/LinkExecuteRequest";

        public OnLinkExecuteRequestAttribute()
            : base(EventTopic, ThreadOption.UserInterface)
        {
        }

        public OnLinkExecuteRequestAttribute(ThreadOption threadOption)
            : base(EventTopic, threadOption)
        {
        }
    }
}
