/*
 * Stand-in for the data item of the host's item explorer (Torderel.Framework.MicroParts
 * .ItemExplorer.IItemExplorerDataItem): its data provider.
 */
namespace Torderel.Framework.MicroParts.ItemExplorer
{
    public interface IItemExplorerDataItem
    {
        IItemExplorerDataProvider DataProvider { get; }
    }
}
