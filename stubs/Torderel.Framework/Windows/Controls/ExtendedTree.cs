/*
 * Stand-in for the host control library's tree (Torderel.Framework.Windows.Controls.ExtendedTree):
 * a Windows Forms tree view of ExtendedTreeNodes. AfterCheck reports a node whose check state
 * changed, by a click on its check box or by CheckedState. Single-click mode and the command bar
 * host are kept; whether one click executes a node (SingleClickExecution) is for its owner.
 */
using System;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.CommandBars;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedTree : TreeView
    {
        private int stateChanges;

        public new event EventHandler<ExtendedTreeEventArgs> AfterCheck;

        public new ExtendedTreeNodeCollection Nodes => new ExtendedTreeNodeCollection(base.Nodes);

        public bool SingleClickMode { get; set; }

        public bool SingleClickExecution { get; set; }

        public ICommandBarHost CommandBarHost { get; set; }

        internal void BeginStateChange()
        {
            stateChanges++;
        }

        internal void EndStateChange(ExtendedTreeNode node)
        {
            stateChanges--;
            AfterCheck?.Invoke(this, new ExtendedTreeEventArgs(node));
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            var node = e.Node as ExtendedTreeNode;
            if (stateChanges > 0 || node == null)
                return;
            node.TakeCheckBoxState();
            AfterCheck?.Invoke(this, new ExtendedTreeEventArgs(node));
        }
    }
}
