/*
 * Stand-in for the host's item selector micropart (Torderel.Framework.MicroParts.ItemSelector
 * .IItemSelectorWorkItem): a work item that shows its source items beside its target items in a
 * workspace, for the user to move items between them.
 */
using Torderel.Framework.PresentationModel.Workspaces;

namespace Torderel.Framework.MicroParts.ItemSelector
{
    public interface IItemSelectorWorkItem
    {
        IItemSelectorData DataItem { get; }

        void Run(IWorkspace workspace, ItemSelectorOptions options, string smartPartKey);
    }
}
