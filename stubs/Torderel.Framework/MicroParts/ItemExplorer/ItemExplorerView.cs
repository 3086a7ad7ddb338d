/*
 * The host stand-in's view of the item explorer (see IItemExplorerSmartPart): a tree of the shown
 * entries, each node with the text, hint and image of its entry's presentation and the entry
 * (HierarchicalCollectionItem) as its tag; clicking a node executes its entry.
 */
using System.Windows.Forms;
using Torderel.Framework.Collections;
using Torderel.Framework.Windows.Controls;

namespace Torderel.Framework.MicroParts.ItemExplorer
{
    public class ItemExplorerView : UserControl, IItemExplorerSmartPart
    {
        private readonly ExtendedTree tree = new ExtendedTree { Dock = DockStyle.Fill };

        public ItemExplorerView()
        {
            Controls.Add(tree);
            tree.NodeMouseClick += (sender, e) =>
            {
                if (tree.SingleClickExecution)
                    Execute(e.Node);
            };
            tree.NodeMouseDoubleClick += (sender, e) =>
            {
                if (!tree.SingleClickExecution)
                    Execute(e.Node);
            };
        }

        /// <summary>Selects the node and executes its entry.</summary>
        public void Execute(TreeNode node)
        {
            var item = node?.Tag as HierarchicalCollectionItem;
            if (item == null)
                return;
            tree.SelectedNode = node;
            item.Execute();
        }

        public Control ExplorerTree => tree;

        public Torderel.Framework.PresentationModel.CommandBars.ICommandBarHost ExplorerCommandBarHost => tree.CommandBarHost;

        public void Fill(HierarchicalCollection items)
        {
            tree.BeginUpdate();
            ((TreeView)tree).Nodes.Clear();
            Fill(items, tree.Nodes);
            tree.ExpandAll();
            tree.EndUpdate();
        }

        private void Fill(HierarchicalCollection items, ExtendedTreeNodeCollection nodes)
        {
            foreach (HierarchicalCollectionItem item in items)
            {
                if (item.Presentation != null && !item.Presentation.Visible)
                    continue;
                var node = new ExtendedTreeNode(item.ToString()) { Tag = item, ToolTipText = item.Presentation?.Hint ?? string.Empty };
                if (item.Presentation?.Image != null)
                {
                    tree.ImageList = tree.ImageList ?? new ImageList();
                    tree.ImageList.Images.Add(item.Presentation.Image);
                    node.ImageIndex = node.SelectedImageIndex = tree.ImageList.Images.Count - 1;
                }
                nodes.Add(node);
                Fill(item.Children, node.Nodes);
            }
        }
    }
}
