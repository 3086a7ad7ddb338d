/*
 * Stand-in for the data of the host's item explorer (Torderel.Framework.MicroParts.ItemExplorer
 * .IItemExplorerDataProvider): its entries as a tree.
 */
using Torderel.Framework.Collections;

namespace Torderel.Framework.MicroParts.ItemExplorer
{
    public interface IItemExplorerDataProvider
    {
        HierarchicalCollection ExplorerItems { get; }

        /// <summary>Shows these entries instead of the ones before.</summary>
        void ReplaceExplorerItems(HierarchicalCollection items);
    }
}
