/*
 * Stand-in for the kinds of entries of the host's item explorer (Torderel.Framework.MicroParts
 * .ItemExplorer.ItemExplorerEntryType).
 */
namespace Torderel.Framework.MicroParts.ItemExplorer
{
    public enum ItemExplorerEntryType
    {
        Other,
        Cabinet,
        Folder,
        Filter
    }
}
