/*
 * Stand-in for Excel: the plain list behind its collections (workbooks, sheets, names, hyperlinks,
 * windows): their number and walking them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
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
