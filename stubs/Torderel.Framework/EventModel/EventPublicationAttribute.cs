/*
 * Stand-in for the host framework's event publication mark (Torderel.Framework.EventModel
 * .EventPublicationAttribute): raising the marked event fires its topic to every subscriber of
 * the topic within the scope.
 */
using System;

namespace Torderel.Framework.EventModel
{
    [AttributeUsage(AttributeTargets.Event, AllowMultiple = true)]
    public sealed class EventPublicationAttribute : Attribute
    {
        public EventPublicationAttribute(string topic)
            : this(topic, PublicationScope.Global)
        {
        }

        public EventPublicationAttribute(string topic, PublicationScope scope)
        {
            Topic = topic;
            Scope = scope;
        }

        public string Topic { get; }

        public PublicationScope Scope { get; }
    }
}
