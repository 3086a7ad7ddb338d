/*
 * Stand-in for the host framework's tree collection (Torderel.Framework.Collections
 * .HierarchicalCollection): a bindable list of items, each with its data and a collection of
 * child items. An item added becomes the collection's; an item executed raises NodeExecute on its
 * collection and on the collections above it. RemoveItem asks ItemRemove first, which may refuse.
 * The columns a list of the items shows (a property path of the data with its caption) are kept.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Torderel.Framework.Collections
{
    public class HierarchicalCollection : BindingList<HierarchicalCollectionItem>
    {
        public HierarchicalCollection()
        {
        }

        internal HierarchicalCollection(HierarchicalCollectionItem owner)
        {
            Owner = owner;
        }

        public event EventHandler<CollectionItemExecuteEventArgs> NodeExecute;

        public event EventHandler<CollectionItemChangeCancelEventArgs> ItemRemove;

        /// <summary>The item whose children these are, or null.</summary>
        public HierarchicalCollectionItem Owner { get; }

        public IList<KeyValuePair<string, string>> Columns { get; } = new List<KeyValuePair<string, string>>();

        public void AddColumn(Type dataType, string propertyPath, string caption)
        {
            Columns.Add(new KeyValuePair<string, string>(propertyPath, caption));
        }

        public void AddColumn(Type dataType, string propertyPath, string caption, bool visible)
        {
            AddColumn(dataType, propertyPath, caption);
        }

        /// <summary>Removes the item unless ItemRemove refuses; true when it was removed.</summary>
        public bool RemoveItem(HierarchicalCollectionItem item)
        {
            var args = new CollectionItemChangeCancelEventArgs(item);
            ItemRemove?.Invoke(this, args);
            return !args.Cancel && Remove(item);
        }

        internal void OnNodeExecute(HierarchicalCollectionItem item)
        {
            NodeExecute?.Invoke(this, new CollectionItemExecuteEventArgs(item));
            Owner?.ParentCollection?.OnNodeExecute(item);
        }

        protected override void InsertItem(int index, HierarchicalCollectionItem item)
        {
            if (item != null)
                item.ParentCollection = this;
            base.InsertItem(index, item);
        }
    }
}
