/*
 * Stand-in for the arguments of the host tree's node events (Torderel.Framework.Windows.Controls
 * .ExtendedTreeEventArgs): the node.
 */
using System;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedTreeEventArgs : EventArgs
    {
        public ExtendedTreeEventArgs(ExtendedTreeNode node)
        {
            Node = node;
        }

        public ExtendedTreeNode Node { get; }
    }
}
