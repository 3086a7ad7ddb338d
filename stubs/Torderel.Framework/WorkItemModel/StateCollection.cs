/*
 * Stand-in for the state of a host work item (WorkItem.State): values under string keys. Every set
 * raises StateChanged, which the work item hands to the [StateChanged] handlers of its objects.
 */
using System;
using System.Collections.Generic;
using Torderel.Framework.StateModel;

namespace Torderel.Framework.WorkItemModel
{
    public sealed class StateCollection
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public event EventHandler<StateChangedEventArgs> StateChanged;

        /// <summary>The value under the key, or null when none is set.</summary>
        public object this[string key]
        {
            get
            {
                object value;
                return values.TryGetValue(key, out value) ? value : null;
            }
            set
            {
                object oldValue = this[key];
                values[key] = value;
                StateChanged?.Invoke(this, new StateChangedEventArgs(key, value, oldValue));
            }
        }

        public ICollection<string> Keys => values.Keys;

        public bool Contains(string key)
        {
            return values.ContainsKey(key);
        }

        public void Remove(string key)
        {
            values.Remove(key);
        }
    }
}
