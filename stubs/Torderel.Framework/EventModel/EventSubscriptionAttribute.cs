/*
 * Stand-in for the host framework's event subscription mark (Torderel.Framework.EventModel
 * .EventSubscriptionAttribute): the marked method (object sender, TArgs e) is called whenever its
 * topic fires, on the thread ThreadOption names.
 */
using System;

namespace Torderel.Framework.EventModel
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class EventSubscriptionAttribute : Attribute
    {
        public EventSubscriptionAttribute(string topic)
            : this(topic, ThreadOption.Publisher)
        {
        }

        public EventSubscriptionAttribute(string topic, ThreadOption threadOption)
        {
            Topic = topic;
            ThreadOption = threadOption;
        }

        public string Topic { get; }

        public ThreadOption ThreadOption { get; set; }
    }
}
