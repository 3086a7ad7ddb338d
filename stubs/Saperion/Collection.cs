/*
 * Stand-in for the archive client: a collection of its objects (forms, controls, fields, users,
 * groups ...), read anew on every call, with items from 0 to Count - 1. Adding and removing work
 * where the owner of the collection hands in how; elsewhere they add and remove nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Saperion
{
    public sealed class Collection
    {
        private readonly Func<IList<object>> items;
        private readonly Func<object[], object> add;
        private readonly Action<object> remove;

        internal Collection(Func<IEnumerable<object>> items, Func<object[], object> add = null, Action<object> remove = null)
        {
            this.items = () => items().ToList();
            this.add = add;
            this.remove = remove;
        }

        public int Count => items().Count;

        public object Item(int index)
        {
            var list = items();
            return index >= 0 && index < list.Count ? list[index] : null;
        }

        public object Add(params object[] args)
        {
            return add?.Invoke(args);
        }

        public void Remove(int index)
        {
            var item = Item(index);
            if (item != null)
                remove?.Invoke(item);
        }
    }
}
