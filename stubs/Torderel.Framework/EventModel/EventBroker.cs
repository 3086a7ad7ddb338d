/*
 * The event broker of the host stand-in, one per root work item. It hooks the [EventPublication]
 * events of every wired object so that raising them fires their topic, and calls the
 * [EventSubscription] methods of the topic within the publication's scope: on the firing thread, on
 * the user-interface thread (when one has wired an object) or on a pool thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.EventModel
{
    internal sealed class EventBroker
    {
        private readonly List<Subscription> subscriptions = new List<Subscription>();
        private readonly List<Publication> publications = new List<Publication>();
        private SynchronizationContext userInterface;

        public void Register(object item, WorkItem owner)
        {
            if (userInterface == null && SynchronizationContext.Current is WindowsFormsSynchronizationContext)
                userInterface = SynchronizationContext.Current;
            Type type = item.GetType();
            foreach (EventInfo info in type.GetEvents(BindingFlags.Public | BindingFlags.Instance))
            {
                foreach (EventPublicationAttribute mark in info.GetCustomAttributes(typeof(EventPublicationAttribute), true))
                {
                    var publication = new Publication(this, mark, owner, item, info);
                    info.AddEventHandler(item, publication.Handler);
                    publications.Add(publication);
                }
            }
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                foreach (EventSubscriptionAttribute mark in method.GetCustomAttributes(typeof(EventSubscriptionAttribute), true))
                    subscriptions.Add(new Subscription(mark.Topic, mark.ThreadOption, owner, item, method));
            }
        }

        public void Unregister(WorkItem owner)
        {
            subscriptions.RemoveAll(subscription => subscription.Owner == owner);
            foreach (var publication in publications.Where(publication => publication.Owner == owner).ToList())
            {
                publication.Event.RemoveEventHandler(publication.Item, publication.Handler);
                publications.Remove(publication);
            }
        }

        public void Fire(string topic, object sender, EventArgs args, PublicationScope scope, WorkItem publisher)
        {
            foreach (var subscription in subscriptions.Where(subscription => subscription.Topic == topic && InScope(subscription.Owner, scope, publisher)).ToList())
            {
                ParameterInfo[] parameters = subscription.Method.GetParameters();
                if (parameters.Length != 2 || (args != null && !parameters[1].ParameterType.IsInstanceOfType(args)))
                    continue;
                Deliver(subscription.Thread, () => ObjectFactory.Invoke(() => subscription.Method.Invoke(subscription.Item, new[] { sender, args })));
            }
        }

        /// <summary>Runs the call on the thread the option names.</summary>
        public void Deliver(ThreadOption thread, Action call)
        {
            if (thread == ThreadOption.Background)
            {
                ThreadPool.QueueUserWorkItem(state => call());
            }
            else if (thread == ThreadOption.UserInterface && userInterface != null && SynchronizationContext.Current != userInterface)
            {
                Exception failure = null;
                userInterface.Send(state =>
                {
                    try
                    {
                        call();
                    }
                    catch (Exception exception)
                    {
                        failure = exception;
                    }
                }, null);
                if (failure != null)
                    throw failure;
            }
            else
            {
                call();
            }
        }

        private static bool InScope(WorkItem subscriber, PublicationScope scope, WorkItem publisher)
        {
            if (scope == PublicationScope.Global)
                return true;
            if (scope == PublicationScope.WorkItem)
                return subscriber == publisher;
            for (WorkItem workItem = subscriber; workItem != null; workItem = workItem.Parent)
            {
                if (workItem == publisher)
                    return true;
            }
            return false;
        }

        private sealed class Subscription
        {
            public Subscription(string topic, ThreadOption thread, WorkItem owner, object item, MethodInfo method)
            {
                Topic = topic;
                Thread = thread;
                Owner = owner;
                Item = item;
                Method = method;
            }

            public string Topic { get; }

            public ThreadOption Thread { get; }

            public WorkItem Owner { get; }

            public object Item { get; }

            public MethodInfo Method { get; }
        }

        private sealed class Publication
        {
            private readonly EventBroker broker;
            private readonly EventPublicationAttribute mark;

            public Publication(EventBroker broker, EventPublicationAttribute mark, WorkItem owner, object item, EventInfo info)
            {
                this.broker = broker;
                this.mark = mark;
                Owner = owner;
                Item = item;
                Event = info;
                Handler = Delegate.CreateDelegate(info.EventHandlerType, this, typeof(Publication).GetMethod(nameof(Fire)));
            }

            public WorkItem Owner { get; }

            public object Item { get; }

            public EventInfo Event { get; }

            public Delegate Handler { get; }

            public void Fire(object sender, EventArgs args)
            {
                broker.Fire(mark.Topic, sender, args, mark.Scope, Owner);
            }
        }
    }
}
