/*
 * Stand-in for Word: the plain list behind its collections (documents, hyperlinks, fields,
 * variables ...): their number and walking them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public abstract class ItemList<T> : IEnumerable
    {
        internal readonly List<T> Items = new List<T>();

        public int Count => Items.Count;

        public IEnumerator GetEnumerator()
        {
            return Items.ToList().GetEnumerator();
        }
    }
}
