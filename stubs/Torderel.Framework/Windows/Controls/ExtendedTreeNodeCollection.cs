/*
 * Stand-in for the nodes of a node or of the host tree (Torderel.Framework.Windows.Controls
 * .ExtendedTreeNodeCollection), over the Windows Forms nodes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    /// <summary>
    /// Wraps a TreeNodeCollection, casting nodes on indexing and enumeration; enumeration walks a
    /// ToList snapshot.
    /// </summary>
    public class ExtendedTreeNodeCollection : IEnumerable<ExtendedTreeNode>
    {
        private readonly TreeNodeCollection nodes;

        internal ExtendedTreeNodeCollection(TreeNodeCollection nodes)
        {
            this.nodes = nodes;
        }

        public int Count => nodes.Count;

        public ExtendedTreeNode this[int index] => (ExtendedTreeNode)nodes[index];

        public void Add(ExtendedTreeNode node)
        {
            nodes.Add(node);
        }

        public IEnumerator<ExtendedTreeNode> GetEnumerator()
        {
            return nodes.Cast<ExtendedTreeNode>().ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
