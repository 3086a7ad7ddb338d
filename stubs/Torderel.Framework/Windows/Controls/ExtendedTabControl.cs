/*
 * Stand-in for the host control library's tab control (Torderel.Framework.Windows.Controls
 * .ExtendedTabControl): a Windows Forms tab control whose tabs show smart parts. Tabs keeps every
 * tab in the order added, hidden ones too; a hidden tab leaves the tab pages until it is shown
 * again. SelectedTabChanged follows each change of the selected tab, also the first selection
 * when tabs are added (raised once the adding code has run).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedTabControl : TabControl
    {
        private readonly List<ExtendedTabInfo> tabs = new List<ExtendedTabInfo>();
        private ExtendedTabInfo selected;
        private bool pending;

        public event EventHandler<SelectedTabChangedEventArgs> SelectedTabChanged;

        public IEnumerable<ExtendedTabInfo> Tabs => tabs.ToList();

        public bool HideDisabledTabs { get; set; }

        public bool TabAutoSize { get; set; }

        public Size TabSize { get; set; }

        public bool UseMnemonic { get; set; }

        public ExtendedTabInfo AddTab(string title, ISmartPart smartPart)
        {
            var page = new TabPage(title);
            var control = (Control)smartPart.PlatformObject;
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            var tab = new ExtendedTabInfo(this, page);
            tabs.Add(tab);
            TabPages.Add(page);
            RaiseWhenChanged();
            return tab;
        }

        public void ShowTab(int index)
        {
            ExtendedTabInfo tab = tabs[index];
            if (TabPages.Contains(tab.Page))
                return;
            int position = tabs.Take(index).Count(before => TabPages.Contains(before.Page));
            TabPages.Insert(position, tab.Page);
            RaiseWhenChanged();
        }

        public void HideTab(int index)
        {
            TabPages.Remove(tabs[index].Page);
            RaiseWhenChanged();
        }

        internal int IndexOf(ExtendedTabInfo tab)
        {
            return tabs.IndexOf(tab);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            RaiseWhenChanged();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (pending)
            {
                pending = false;
                RaiseWhenChanged();
            }
        }

        private void RaiseWhenChanged()
        {
            if (!IsHandleCreated)
            {
                pending = true;
                return;
            }
            BeginInvoke((Action)(() =>
            {
                ExtendedTabInfo current = tabs.FirstOrDefault(tab => tab.Page == SelectedTab);
                if (current == null || current == selected)
                    return;
                selected = current;
                SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs(current));
            }));
        }
    }
}
