/*
 * Stand-in implementation of the host's item explorer micropart (see IItemExplorerWorkItem): its
 * entries are filled in by its owner, and Run shows them as a tree in the workspace; a click on
 * an entry (a double click, unless the tree executes on one click) executes it.
 */
using Torderel.Framework.Collections;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.MicroParts.ItemExplorer
{
    [WorkItem(typeof(IItemExplorerWorkItem))]
    public class ItemExplorerWorkItem : WorkItem, IItemExplorerWorkItem, IItemExplorerDataItem, IItemExplorerDataProvider
    {
        private readonly ItemExplorerView view = new ItemExplorerView();

        public IItemExplorerDataItem DataItem => this;

        public IItemExplorerDataProvider DataProvider => this;

        public HierarchicalCollection ExplorerItems { get; private set; } = new HierarchicalCollection();

        public void ReplaceExplorerItems(HierarchicalCollection items)
        {
            ExplorerItems = items ?? new HierarchicalCollection();
            if (view.Created)
                view.Fill(ExplorerItems);
        }

        public void AddItem(HierarchicalCollectionItem item, HierarchicalCollection collection)
        {
            collection.Add(item);
        }

        public void RemoveItem(HierarchicalCollectionItem item)
        {
            item.ParentCollection?.Remove(item);
        }

        public IItemExplorerSmartPart ItemExplorerSmartPart => view;

        public void Run(IWorkspace workspace)
        {
            Run();
            view.Fill(ExplorerItems);
            workspace.Show(view);
        }
    }
}
