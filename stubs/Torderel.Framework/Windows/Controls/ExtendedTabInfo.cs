/*
 * Stand-in for the host control library's tab (Torderel.Framework.Windows.Controls
 * .ExtendedTabInfo): a tab of an ExtendedTabControl with its title; it can be hidden and shown.
 */
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedTabInfo
    {
        private readonly ExtendedTabControl owner;

        internal ExtendedTabInfo(ExtendedTabControl owner, TabPage page)
        {
            this.owner = owner;
            Page = page;
        }

        public string Title => Page.Text;

        public bool Visible
        {
            get { return owner.TabPages.Contains(Page); }
            set
            {
                int index = owner.IndexOf(this);
                if (value)
                    owner.ShowTab(index);
                else
                    owner.HideTab(index);
            }
        }

        internal TabPage Page { get; }
    }
}
