/*
 * Stand-in for the host control library's tab control (Torderel.Framework.Windows.Controls
 * .ExtendedTabControl): a Windows Forms tab control whose tabs are the ExtendedTabInfo of Tabs
 * (adding or removing one adds or removes its page); selecting a tab raises SelectedTabChanged
 * with its index and tab. Tab sizes, mnemonics and hidden tabs of the library are kept.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedTabControl : TabControl
    {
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

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            int index = SelectedIndex;
            if (index >= 0 && index < Tabs.Count)
                SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs(index, Tabs[index]));
        }

        public new void SelectTab(int index)
        {
            if (SelectedIndex == index)
                OnSelectedIndexChanged(EventArgs.Empty);
            else
                base.SelectTab(index);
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
                owner.TabPages.Insert(index, item.Page);
            }

            protected override void RemoveItem(int index)
            {
                owner.TabPages.Remove(this[index].Page);
                base.RemoveItem(index);
            }
        }
    }
}
