/*
 * A handler of the host stand-in for any event of a control (by its name) that runs an action.
 */
using System;
using System.Reflection;

namespace Torderel.Framework.ActionModel
{
    internal sealed class EventBinding
    {
        private readonly object target;
        private readonly EventInfo eventInfo;
        private readonly Delegate handler;
        private readonly Action run;

        public EventBinding(object target, string eventName, Action run)
        {
            this.target = target;
            this.run = run;
            eventInfo = target.GetType().GetEvent(eventName) ?? throw new ArgumentException(target.GetType().FullName + " has no event " + eventName + ".");
            handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, typeof(EventBinding).GetMethod(nameof(Handle), BindingFlags.NonPublic | BindingFlags.Instance));
            eventInfo.AddEventHandler(target, handler);
        }

        public object Target => target;

        public void Remove()
        {
            eventInfo.RemoveEventHandler(target, handler);
        }

        private void Handle(object sender, EventArgs e)
        {
            run();
        }
    }
}
