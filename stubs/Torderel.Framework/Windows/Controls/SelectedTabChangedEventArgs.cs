/*
 * Stand-in for the host control library's event data of a tab change (Torderel.Framework.Windows
 * .Controls.SelectedTabChangedEventArgs): the newly selected tab.
 */
using System;

namespace Torderel.Framework.Windows.Controls
{
    public class SelectedTabChangedEventArgs : EventArgs
    {
        public SelectedTabChangedEventArgs(ExtendedTabInfo tabInfo)
        {
            TabInfo = tabInfo;
        }

        public ExtendedTabInfo TabInfo { get; }
    }
}
