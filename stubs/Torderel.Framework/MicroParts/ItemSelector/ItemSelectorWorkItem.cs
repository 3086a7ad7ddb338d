/*
 * Stand-in implementation of the host's item selector micropart (see IItemSelectorWorkItem): its
 * owner fills its source and target items, Run shows them in the workspace as two lists with
 * buttons that move the selected items from one to the other. Moving an item out of the targets
 * asks the target collection first (ItemRemove), which may refuse.
 */
using Torderel.Framework.Collections;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.MicroParts.ItemSelector
{
    [WorkItem(typeof(IItemSelectorWorkItem))]
    public class ItemSelectorWorkItem : WorkItem, IItemSelectorWorkItem, IItemSelectorData, IItemSelectorDataProvider
    {
        public IItemSelectorData DataItem => this;

        public IItemSelectorDataProvider DataProvider => this;

        public HierarchicalCollection SourceItems { get; } = new HierarchicalCollection();

        public HierarchicalCollection TargetItems { get; } = new HierarchicalCollection();

        public HierarchicalCollection SearchItems { get; } = new HierarchicalCollection();

        public string SourceHeader { get; set; }

        public string SourceStatus { get; set; }

        public string TargetHeader { get; set; }

        public string TargetStatus { get; set; }

        public ItemSelectorOptions Options { get; private set; }

        public ItemSelectorView View { get; private set; }

        public void Run(IWorkspace workspace, ItemSelectorOptions options, string smartPartKey)
        {
            Options = options;
            Run();
            View = new ItemSelectorView(this);
            workspace?.Show(View);
        }
    }
}
