/*
 * Stand-in for the arguments of the host grid's coming selection change
 * (Torderel.Framework.Windows.Controls.SelectionChangingEventArgs): the new selection.
 */
using System;

namespace Torderel.Framework.Windows.Controls
{
    public class SelectionChangingEventArgs : EventArgs
    {
        public SelectionChangingEventArgs(Selection newSelection)
        {
            NewSelection = newSelection;
        }

        public Selection NewSelection { get; }
    }
}
