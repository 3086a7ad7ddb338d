/*
 * Stand-in for the host control library's tab control (Torderel.Framework.Windows.Controls
 * .ExtendedTabControl): a Windows Forms tab control whose tabs are the ExtendedTabInfo of Tabs
 * (adding or removing one adds or removes its page) or those AddTab makes for a smart part. Tabs
 * keeps every tab in the order added, hidden ones too; a hidden tab leaves the tab pages until it
 * is shown again. SelectedTabChanged follows each change of the selected tab with its index and
 * tab, also the first selection when tabs are added (raised once the adding code has run), and
 * SelectTab of the tab already selected raises it again. Tab sizes and mnemonics of the library
 * are kept.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedTabControl : TabControl
    {
        private ExtendedTabInfo selected;
        private bool pending;

        public ExtendedTabControl()
        {
            Tabs = new TabCollection(this);
        }

        public event EventHandler<SelectedTabChangedEventArgs> SelectedTabChanged;

        public Collection<ExtendedTabInfo> Tabs { get; }

        public bool AutoScroll { get; set; }

        public bool HideDisabledTabs { get; set; }

        public bool TabAutoSize { get; set; }

        public Size TabSize { get; set; }

        public bool UseMnemonic { get; set; }

        public ExtendedTabInfo AddTab(string title, ISmartPart smartPart)
        {
            var tab = new ExtendedTabInfo { Title = title, SmartPart = smartPart };
            Tabs.Add(tab);
            return tab;
        }

        public void ShowTab(int index)
        {
            ExtendedTabInfo tab = Tabs[index];
            if (TabPages.Contains(tab.Page))
                return;
            TabPages.Insert(Position(index), tab.Page);
            RaiseWhenChanged();
        }

        public void HideTab(int index)
        {
            TabPages.Remove(Tabs[index].Page);
            RaiseWhenChanged();
        }

        public new void SelectTab(int index)
        {
            if (SelectedIndex == index)
            {
                selected = null;
                RaiseWhenChanged();
            }
            else
                base.SelectTab(index);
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

        private int Position(int index)
        {
            return Tabs.Take(index).Count(before => TabPages.Contains(before.Page));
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
                ExtendedTabInfo current = Tabs.FirstOrDefault(tab => tab.Page == SelectedTab);
                if (current == null || current == selected)
                    return;
                selected = current;
                SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs(Tabs.IndexOf(current), current));
            }));
        }

        private sealed class TabCollection : Collection<ExtendedTabInfo>
        {
            private readonly ExtendedTabControl owner;

            public TabCollection(ExtendedTabControl owner)
            {
                this.owner = owner;
            }

            protected override void InsertItem(int index, ExtendedTabInfo item)
            {
                base.InsertItem(index, item);
                item.Owner = owner;
                owner.TabPages.Insert(owner.Position(index), item.Page);
                owner.RaiseWhenChanged();
            }

            protected override void RemoveItem(int index)
            {
                owner.TabPages.Remove(this[index].Page);
                base.RemoveItem(index);
            }
        }
    }
}
