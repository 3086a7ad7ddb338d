/*
 * Stand-in for the host framework's tree collection (Torderel.Framework.Collections
 * .HierarchicalCollection): a bindable list of items, each with its data and a collection of
 * child items.
 */
using System.ComponentModel;

namespace Torderel.Framework.Collections
{
    public class HierarchicalCollection : BindingList<HierarchicalCollectionItem>
    {
    }
}
