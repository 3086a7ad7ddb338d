/*
 * Walks a collection of the archive client by index, from item 0 to item Count - 1, handing out
 * each item as the collection wraps it. The count is read at the start of a walk.
 */
using System;
using System.Collections;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class SaperionCollectionEnumerator : IEnumerator
    {
        private readonly Func<int> count;
        private readonly Func<int, object> item;
        private int index = -1;
        private int total = -1;
        private object current;

        public SaperionCollectionEnumerator(ISaperionCollection collection)
            : this(() => collection.Count, collection.Item)
        {
        }

        protected SaperionCollectionEnumerator(Func<int> count, Func<int, object> item)
        {
            this.count = count;
            this.item = item;
        }

        public object Current
        {
            get
            {
                if (index < 0 || index >= total)
                {
                    throw new InvalidOperationException();
                }
                return current;
            }
        }

        public bool MoveNext()
        {
            if (total < 0)
            {
                total = count();
            }
            if (index < total)
            {
                index++;
            }
            current = index < total ? item(index) : null;
            return index < total;
        }

        public void Reset()
        {
            index = -1;
            total = -1;
            current = null;
        }
    }
}
