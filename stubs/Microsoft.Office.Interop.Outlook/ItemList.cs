/*
 * Stand-in for Outlook: the plain list behind its collections (folder items, attachments, user
 * properties, recipients, the selection): their number, one of them counted from 1, and walking
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public abstract class ItemList<T> : IEnumerable
    {
        internal readonly List<T> Items = new List<T>();

        public int Count => Items.Count;

        public IEnumerator GetEnumerator()
        {
            return Items.ToList().GetEnumerator();
        }

        internal T At(object index)
        {
            return Items[Convert.ToInt32(index) - 1];
        }
    }
}
