/*
 * Stand-in for the arguments of a change of a tree collection that may be refused
 * (Torderel.Framework.Collections.CollectionItemChangeCancelEventArgs): the item.
 */
using System.ComponentModel;

namespace Torderel.Framework.Collections
{
    public class CollectionItemChangeCancelEventArgs : CancelEventArgs
    {
        public CollectionItemChangeCancelEventArgs(HierarchicalCollectionItem item)
        {
            Item = item;
        }

        public HierarchicalCollectionItem Item { get; }
    }
}
