/*
 * Stand-in for the host's item explorer micropart (Torderel.Framework.MicroParts.ItemExplorer
 * .IItemExplorerWorkItem): a work item that shows its entries as a tree in a workspace.
 */
using Torderel.Framework.Collections;
using Torderel.Framework.PresentationModel.Workspaces;

namespace Torderel.Framework.MicroParts.ItemExplorer
{
    public interface IItemExplorerWorkItem
    {
        IItemExplorerDataItem DataItem { get; }

        IItemExplorerSmartPart ItemExplorerSmartPart { get; }

        void Run(IWorkspace workspace);

        /// <summary>Adds the entry to the collection (the top entries or an entry's children).</summary>
        void AddItem(HierarchicalCollectionItem item, HierarchicalCollection collection);

        /// <summary>Removes the entry from its collection.</summary>
        void RemoveItem(HierarchicalCollectionItem item);
    }
}
