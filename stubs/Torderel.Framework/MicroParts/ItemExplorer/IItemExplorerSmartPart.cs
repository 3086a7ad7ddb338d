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

        /// <summary>The command bars of the tree's context menu, or null when it has none.</summary>
        Torderel.Framework.PresentationModel.CommandBars.ICommandBarHost ExplorerCommandBarHost { get; }
    }
}
