/*
 * Stand-in for the arguments of the host grid's selection change
 * (Torderel.Framework.Windows.Controls.SelectionChangedEventArgs): the selection now.
 */
using System;

namespace Torderel.Framework.Windows.Controls
{
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(Selection selection)
        {
            Selection = selection;
        }

        public Selection Selection { get; }
    }
}
