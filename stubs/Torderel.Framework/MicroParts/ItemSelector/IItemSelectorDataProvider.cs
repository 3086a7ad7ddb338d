/*
 * Stand-in for the items of the host's item selector (Torderel.Framework.MicroParts.ItemSelector
 * .IItemSelectorDataProvider): the items to choose from, the chosen ones and those searched.
 */
using Torderel.Framework.Collections;

namespace Torderel.Framework.MicroParts.ItemSelector
{
    public interface IItemSelectorDataProvider
    {
        HierarchicalCollection SourceItems { get; }

        HierarchicalCollection TargetItems { get; }

        HierarchicalCollection SearchItems { get; }
    }
}
