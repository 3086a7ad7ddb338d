/*
 * Stand-in for the arguments of the host tab control's change of the selected tab
 * (Torderel.Framework.Windows.Controls.SelectedTabChangedEventArgs): its index and the tab.
 */
using System;

namespace Torderel.Framework.Windows.Controls
{
    public class SelectedTabChangedEventArgs : EventArgs
    {
        public SelectedTabChangedEventArgs(int index, ExtendedTabInfo tabInfo)
        {
            Index = index;
            TabInfo = tabInfo;
        }

        public int Index { get; }

        public ExtendedTabInfo TabInfo { get; }
    }
}
