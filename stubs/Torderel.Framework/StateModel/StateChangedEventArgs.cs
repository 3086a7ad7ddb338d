/*
 * Stand-in for the host framework's state change arguments (Torderel.Framework.StateModel
 * .StateChangedEventArgs): the key and the values before and after.
 */
using System;

namespace Torderel.Framework.StateModel
{
    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(string key, object newValue, object oldValue)
        {
            Key = key;
            NewValue = newValue;
            OldValue = oldValue;
        }

        public string Key { get; }

        public object NewValue { get; }

        public object OldValue { get; }
    }
}
