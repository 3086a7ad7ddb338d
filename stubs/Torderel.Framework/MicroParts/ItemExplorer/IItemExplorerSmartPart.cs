/*
 * Stand-in for the view of the host's item explorer (Torderel.Framework.MicroParts.ItemExplorer
 * .IItemExplorerSmartPart): its tree.
 */
using System.Windows.Forms;

namespace Torderel.Framework.MicroParts.ItemExplorer
{
    public interface IItemExplorerSmartPart
    {
        Control ExplorerTree { get; }
    }
}
