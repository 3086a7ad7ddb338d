/*
 * Stand-in for the host framework's list that loads its items late (Torderel.Framework.Collections
 * .LazyLoadCollection): LoadFullListAsync starts loading the whole list on a pool thread and returns
 * at once; every read waits until the load has ended. A derived list says how to load the items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Torderel.Framework.Collections
{
    public abstract class LazyLoadCollection<T> : IList<T>, IList
    {
        private readonly List<T> items = new List<T>();
        private Task loading;

        /// <summary>Reads all items of the list.</summary>
        protected abstract IEnumerable<T> LoadFullList();

        public void LoadFullListAsync()
        {
            lock (this.items)
            {
                if (this.loading == null)
                {
                    this.loading = Task.Run(() =>
                    {
                        var loaded = new List<T>(this.LoadFullList());
                        lock (this.items)
                        {
                            this.items.Clear();
                            this.items.AddRange(loaded);
                        }
                    });
                }
            }
        }

        /// <summary>Makes sure the value that the owner selected is in the list: the full list holds it.</summary>
        public void LoadSingleValue(object owner)
        {
            this.LoadFullListAsync();
            var loaded = this.Items;
        }

        private List<T> Items
        {
            get
            {
                Task task;
                lock (this.items)
                {
                    task = this.loading;
                }
                if (task != null)
                {
                    try
                    {
                        task.Wait();
                    }
                    catch (AggregateException exception)
                    {
                        throw exception.InnerException;
                    }
                }
                return this.items;
            }
        }

        public T this[int index] { get { return this.Items[index]; } set { this.Items[index] = value; } }
        public int Count { get { return this.Items.Count; } }
        public bool IsReadOnly { get { return false; } }
        public void Add(T item) { this.Items.Add(item); }
        public void Clear() { this.Items.Clear(); }
        public bool Contains(T item) { return this.Items.Contains(item); }
        public void CopyTo(T[] array, int arrayIndex) { this.Items.CopyTo(array, arrayIndex); }
        public IEnumerator<T> GetEnumerator() { return this.Items.GetEnumerator(); }
        public int IndexOf(T item) { return this.Items.IndexOf(item); }
        public void Insert(int index, T item) { this.Items.Insert(index, item); }
        public bool Remove(T item) { return this.Items.Remove(item); }
        public void RemoveAt(int index) { this.Items.RemoveAt(index); }
        IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }
        object IList.this[int index] { get { return this[index]; } set { this[index] = (T)value; } }
        bool IList.IsFixedSize { get { return false; } }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this.items; } }
        int IList.Add(object value) { this.Add((T)value); return this.Count - 1; }
        bool IList.Contains(object value) { return value is T && this.Contains((T)value); }
        int IList.IndexOf(object value) { return value is T ? this.IndexOf((T)value) : -1; }
        void IList.Insert(int index, object value) { this.Insert(index, (T)value); }
        void IList.Remove(object value) { if (value is T) this.Remove((T)value); }
        void ICollection.CopyTo(System.Array array, int index) { ((ICollection)this.Items).CopyTo(array, index); }
    }
}
