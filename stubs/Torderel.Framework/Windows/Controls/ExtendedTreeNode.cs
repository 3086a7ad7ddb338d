/*
 * Stand-in for a node of the host tree (Torderel.Framework.Windows.Controls.ExtendedTreeNode): a
 * Windows Forms tree node with three check states. Indeterminate shows an empty check box in grey
 * text; every change of CheckedState raises the tree's AfterCheck.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedTreeNode : TreeNode
    {
        private CheckState checkedState;

        public ExtendedTreeNode()
        {
        }

        public ExtendedTreeNode(string text) : base(text)
        {
        }

        public new ExtendedTreeNodeCollection Nodes => new ExtendedTreeNodeCollection(base.Nodes);

        public new ExtendedTreeNode Parent => base.Parent as ExtendedTreeNode;

        public CheckState CheckedState
        {
            get { return checkedState; }
            set
            {
                if (checkedState == value)
                    return;
                checkedState = value;
                var tree = TreeView as ExtendedTree;
                tree?.BeginStateChange();
                Checked = value == CheckState.Checked;
                ForeColor = value == CheckState.Indeterminate ? SystemColors.GrayText : Color.Empty;
                tree?.EndStateChange(this);
            }
        }

        /// <summary>Takes the state of the check box the user clicked.</summary>
        internal void TakeCheckBoxState()
        {
            checkedState = Checked ? CheckState.Checked : CheckState.Unchecked;
            ForeColor = Color.Empty;
        }
    }
}
