/*
 * Orders document tree nodes by their Tag entries. Two revision entries sort newest first, and two
 * entries that both have an Order sort ascending by it. Any other pair sorts by node text in the
 * current culture.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using PeldeRel.MobileClient.Business.BusinesObjects.Allgemein;
using PeldeRel.MobileClient.Interface.Objects;

namespace PeldeRel.MobileClient.Presentation
{
    public class DocumentTreeViewNodeSorter : IComparer
    {
        #region IComparer implementation

        public int Compare(object x, object y)
        {
            TreeNode node1 = (TreeNode)x;
            TreeNode node2 = (TreeNode)y;

            var rev1 = node1.Tag as RevisionDocumentTreeEntry;
            var rev2 = node2.Tag as RevisionDocumentTreeEntry;
            if (rev1 != null && rev2 != null)
            {
                // Reversed subtraction sorts descending: revisions 3 and 5 give 5 - 3 = 2, so the
                // revision 3 node goes after revision 5.
                return rev2.Revision - rev1.Revision;
            }

            var item1 = node1.Tag as IDocumentTreeEntry;
            var item2 = node2.Tag as IDocumentTreeEntry;
            if (item1 != null && item1.Order.HasValue && item2 != null && item2.Order.HasValue)
            {
                // Orders 2 and 7 give -5, so the node with order 2 comes first.
                return (item1.Order.Value - item2.Order.Value);
            }

            return string.Compare(node1.Text, node2.Text, StringComparison.CurrentCulture);
        }

        #endregion
    }
}
