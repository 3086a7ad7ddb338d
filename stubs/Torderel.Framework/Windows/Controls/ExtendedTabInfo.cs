/*
 * Stand-in for a tab of the host's tab control (Torderel.Framework.Windows.Controls
 * .ExtendedTabInfo): its title, its icon and the smart part it shows, on a Windows Forms tab page;
 * a smart part set later is shown on the page at once, filling it. The replaceable icon marks the
 * title with "(!)". A tab of a tab control can be hidden and shown.
 */
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedTabInfo
    {
        private string title;
        private object smartPart;
        private ExtendedTabIconType icon;

        public ExtendedTabInfo()
        {
            Page = new TabPage();
        }

        public TabPage Page { get; }

        internal ExtendedTabControl Owner { get; set; }

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                Page.Text = icon == ExtendedTabIconType.ReplaceableIcon ? value + " (!)" : value;
            }
        }

        public ExtendedTabIconType Icon
        {
            get { return icon; }
            set
            {
                icon = value;
                Title = title;
            }
        }

        public object SmartPart
        {
            get { return smartPart; }
            set
            {
                smartPart = value;
                var control = (value as ISmartPart)?.PlatformObject as Control ?? value as Control;
                if (control != null)
                {
                    control.Dock = DockStyle.Fill;
                    Page.Controls.Add(control);
                }
            }
        }

        public bool Visible
        {
            get { return Owner.TabPages.Contains(Page); }
            set
            {
                int index = Owner.Tabs.IndexOf(this);
                if (value)
                    Owner.ShowTab(index);
                else
                    Owner.HideTab(index);
            }
        }
    }
}
