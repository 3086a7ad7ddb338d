/*
 * Stand-in for the data of the host's item selector (Torderel.Framework.MicroParts.ItemSelector
 * .IItemSelectorData): its items and the headers and status lines of its two lists.
 */
namespace Torderel.Framework.MicroParts.ItemSelector
{
    public interface IItemSelectorData
    {
        IItemSelectorDataProvider DataProvider { get; }

        string SourceHeader { get; set; }

        string SourceStatus { get; set; }

        string TargetHeader { get; set; }

        string TargetStatus { get; set; }
    }
}
