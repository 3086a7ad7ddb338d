/*
 * Stand-in for the arguments of the execution of an item of a tree collection
 * (Torderel.Framework.Collections.CollectionItemExecuteEventArgs): the item.
 */
using System;

namespace Torderel.Framework.Collections
{
    public class CollectionItemExecuteEventArgs : EventArgs
    {
        public CollectionItemExecuteEventArgs(HierarchicalCollectionItem item)
        {
            Item = item;
        }

        public HierarchicalCollectionItem Item { get; }
    }
}
