/*
 * Stand-in for the host framework's work item (Torderel.Framework.WorkItemModel.WorkItem): the unit
 * a plug-in runs in. It holds Services, Items, child WorkItems, SmartParts, Workspaces and State,
 * and knows its Parent and RootWorkItem. Objects built in it are wired to the root's event broker
 * and its state.
 * Life cycle: built (OnInitialized), Run (OnRunStarted), Activate/Deactivate (OnActivated,
 * OnDeactivated; activating a work item deactivates its active sibling), Terminate (OnTerminating may cancel; children first; its IBuilderAware objects are
 * torn down; OnTerminated; Dispose).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Torderel.Framework.EventModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel.ServiceModel;

namespace Torderel.Framework.WorkItemModel
{
    public class WorkItem : IDisposable
    {
        private readonly List<object> managed = new List<object>();
        private readonly List<KeyValuePair<StateChangedAttribute, Action<StateChangedEventArgs>>> stateHandlers =
            new List<KeyValuePair<StateChangedAttribute, Action<StateChangedEventArgs>>>();
        private EventBroker broker;
        private bool disposed;

        public WorkItem()
        {
            ID = Guid.NewGuid().ToString();
            Services = new ServiceCollection(this);
            Items = new ManagedObjectCollection<object>(this);
            WorkItems = new ManagedObjectCollection<WorkItem>(this);
            SmartParts = new ManagedObjectCollection<object>(this);
            Workspaces = new ManagedObjectCollection<IWorkspace>(this);
            State = new StateCollection();
            State.StateChanged += OnStateChanged;
        }

        public string ID { get; private set; }

        public WorkItem Parent { get; private set; }

        public WorkItem RootWorkItem => Parent == null ? this : Parent.RootWorkItem;

        public WorkItemStatus Status { get; private set; }

        public ServiceCollection Services { get; }

        public ManagedObjectCollection<object> Items { get; }

        public ManagedObjectCollection<WorkItem> WorkItems { get; }

        /// <summary>The views (Windows Forms controls) of the work item, under their keys.</summary>
        public ManagedObjectCollection<object> SmartParts { get; }

        public ManagedObjectCollection<IWorkspace> Workspaces { get; }

        public StateCollection State { get; }

        internal Dictionary<DependencyResolutionLocatorKey, object> Dependencies { get; } = new Dictionary<DependencyResolutionLocatorKey, object>();

        private EventBroker EventBroker => RootWorkItem.broker;

        /// <summary>Makes this work item the root of a host: it gets the event broker.</summary>
        public void InitializeRootWorkItem()
        {
            if (Parent != null || broker != null)
                throw new InvalidOperationException("The work item is already part of a host.");
            broker = new EventBroker();
            ID = "RootWorkItem";
            ObjectFactory.InjectProperties(this, this, this);
            Manage(this);
            OnInitialized();
        }

        /// <summary>Fires an event topic from the host, to every subscriber.</summary>
        public void PublishEvent(string topic, object sender, EventArgs args)
        {
            EventBroker?.Fire(topic, sender, args, PublicationScope.Global, this);
        }

        public void Run()
        {
            if (Status == WorkItemStatus.Terminated)
                throw new ObjectDisposedException(GetType().FullName);
            OnRunStarted();
        }

        /// <summary>Activates the work item; the sibling that was active is deactivated first (one active child per parent).</summary>
        public void Activate()
        {
            if (Status != WorkItemStatus.Inactive)
                return;
            foreach (WorkItem sibling in Parent?.WorkItems.Where(item => item != this && item.Status == WorkItemStatus.Active).ToList() ?? new List<WorkItem>())
                sibling.Deactivate();
            Status = WorkItemStatus.Active;
            OnActivated();
        }

        public void Deactivate()
        {
            if (Status != WorkItemStatus.Active)
                return;
            Status = WorkItemStatus.Inactive;
            OnDeactivated();
        }

        /// <summary>Ends a run that has started: the work item terminates.</summary>
        public void CancelRun()
        {
            Terminate();
        }

        public void Terminate()
        {
            if (Status == WorkItemStatus.Terminating || Status == WorkItemStatus.Terminated)
                return;
            WorkItemStatus previous = Status;
            Status = WorkItemStatus.Terminating;
            var args = new CancelEventArgs();
            OnTerminating(args);
            if (args.Cancel)
            {
                Status = previous;
                return;
            }
            foreach (WorkItem child in WorkItems.ToList())
                child.Terminate();
            foreach (IBuilderAware item in managed.OfType<IBuilderAware>().ToList())
                item.OnTearingDown();
            EventBroker?.Unregister(this);
            stateHandlers.Clear();
            Parent?.WorkItems.Remove(this);
            Parent?.Items.Remove(this);
            Status = WorkItemStatus.Terminated;
            OnTerminated();
            if (!disposed)
            {
                disposed = true;
                Dispose(true);
            }
        }

        public void Dispose()
        {
            if (Status != WorkItemStatus.Terminated)
            {
                Terminate();
            }
            else if (!disposed)
            {
                disposed = true;
                Dispose(true);
            }
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        protected virtual void OnInitialized()
        {
        }

        protected virtual void OnRunStarted()
        {
        }

        protected virtual void OnActivated()
        {
        }

        protected virtual void OnDeactivated()
        {
        }

        protected virtual void OnTerminating(CancelEventArgs args)
        {
        }

        protected virtual void OnTerminated()
        {
        }

        /// <summary>Joins this work item to its parent and initializes it.</summary>
        internal void Attach(WorkItem parent, string id)
        {
            Parent = parent;
            if (id != null)
                ID = id;
            ObjectFactory.InjectProperties(this, parent, this);
            Manage(this);
            OnInitialized();
        }

        internal bool IsManaged(object item)
        {
            return managed.Contains(item);
        }

        /// <summary>Wires an object of this work item to the event broker and the state.</summary>
        internal void Manage(object item)
        {
            if (managed.Contains(item))
                return;
            managed.Add(item);
            EventBroker?.Register(item, this);
            foreach (MethodInfo method in item.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                foreach (StateChangedAttribute mark in method.GetCustomAttributes(typeof(StateChangedAttribute), true))
                {
                    MethodInfo handler = method;
                    stateHandlers.Add(new KeyValuePair<StateChangedAttribute, Action<StateChangedEventArgs>>(
                        mark, e => ObjectFactory.Invoke(() => handler.Invoke(item, new object[] { State, e }))));
                }
            }
        }

        private void OnStateChanged(object sender, StateChangedEventArgs e)
        {
            foreach (var handler in stateHandlers.Where(handler => handler.Key.Key == e.Key).ToList())
            {
                if (EventBroker != null)
                    EventBroker.Deliver(handler.Key.ThreadOption, () => handler.Value(e));
                else
                    handler.Value(e);
            }
        }
    }
}
