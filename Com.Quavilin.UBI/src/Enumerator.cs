/*
 * Walks a Collection<T> by index. position starts at -1, MoveNext advances it and reports whether
 * it is still below Count, and Current reads collection[position], so Current is valid only after
 * MoveNext returned true.
 */
using System.Collections;
using System.Collections.Generic;

namespace Com.Quavilin.UBI
{
    public class Enumerator<T> : IEnumerator<T> where T : UBIObject
    {
        internal Enumerator(Collection<T> coll) { collection = coll; position = -1; }
        ~Enumerator() { }

        public void Reset() { position = -1; }
        public bool MoveNext()
        {
            if (++position > collection.Count - 1) return false;
                return true;
        }

        private T getCurrent()
        {
            return collection[position];
        }

        public T Current
        {
            get { return getCurrent(); }
        }

        object IEnumerator.Current
        {
            get { return getCurrent(); }
        }

        public void Dispose()
        {

        }

        private Collection<T> collection;
        private int position;
    }
}
