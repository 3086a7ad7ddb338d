/*
 * Stand-in for the collections of a host work item (WorkItem.Items, WorkItems, Workspaces): objects
 * under string ids. Adding an object builds it up in the work item (injection, event topics, state
 * handlers); AddNew builds a new one first. A work item built here becomes a child of the owner.
 * RegisterDependency enters objects for [Dependency(Name = ...)] members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.ObjectBuilder;

namespace Torderel.Framework.WorkItemModel
{
    public class ManagedObjectCollection<TItem> : IEnumerable<TItem>
        where TItem : class
    {
        private readonly WorkItem owner;
        private readonly List<KeyValuePair<string, TItem>> entries = new List<KeyValuePair<string, TItem>>();

        internal ManagedObjectCollection(WorkItem owner)
        {
            this.owner = owner;
        }

        public int Count => entries.Count;

        public TItem this[string id] => Get(id);

        public TItem Add(TItem item)
        {
            return Add(item, null);
        }

        public TItem Add(TItem item, string id)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));
            if (!owner.IsManaged(item))
                ObjectFactory.BuildUp(owner, item, id);
            Store(item, id);
            return item;
        }

        public T AddNew<T>() where T : TItem
        {
            return (T)(object)AddNew(typeof(T), null);
        }

        public T AddNew<T>(string id) where T : TItem
        {
            return (T)(object)AddNew(typeof(T), id);
        }

        public TItem AddNew(Type type)
        {
            return AddNew(type, null);
        }

        public TItem AddNew(Type type, string id)
        {
            var item = (TItem)ObjectFactory.Build(owner, type, id);
            Store(item, id);
            return item;
        }

        public TItem Get(string id)
        {
            return entries.Where(entry => entry.Key == id).Select(entry => entry.Value).FirstOrDefault();
        }

        public T Get<T>(string id) where T : TItem
        {
            return (T)(object)Get(id);
        }

        public bool Contains(string id)
        {
            return entries.Any(entry => entry.Key == id);
        }

        public bool Contains(TItem item)
        {
            return entries.Any(entry => ReferenceEquals(entry.Value, item));
        }

        public ICollection<T> FindByType<T>()
        {
            return entries.Select(entry => entry.Value).OfType<T>().ToList();
        }

        public void Remove(TItem item)
        {
            entries.RemoveAll(entry => ReferenceEquals(entry.Value, item));
        }

        public DependencyResolutionLocatorKey RegisterDependency(Type type, object value)
        {
            return RegisterDependency(type, null, value);
        }

        public DependencyResolutionLocatorKey RegisterDependency(Type type, string id, object value)
        {
            var key = new DependencyResolutionLocatorKey(type, id);
            owner.Dependencies[key] = value;
            return key;
        }

        public void UnregisterDependency(DependencyResolutionLocatorKey key)
        {
            owner.Dependencies.Remove(key);
        }

        public IEnumerator<TItem> GetEnumerator()
        {
            return entries.Select(entry => entry.Value).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void Store(TItem item, string id)
        {
            if (Contains(item))
                return;
            entries.Add(new KeyValuePair<string, TItem>(id ?? (item as WorkItem)?.ID ?? Guid.NewGuid().ToString(), item));
        }
    }
}
