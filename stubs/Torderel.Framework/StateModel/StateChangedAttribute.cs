/*
 * Stand-in for the host framework's state change subscription (Torderel.Framework.StateModel
 * .StateChangedAttribute): the marked method (object sender, StateChangedEventArgs e) is called
 * whenever its work item's State is set under the key, on the thread ThreadOption names.
 */
using System;
using Torderel.Framework.EventModel;

namespace Torderel.Framework.StateModel
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class StateChangedAttribute : Attribute
    {
        public StateChangedAttribute(string key)
            : this(key, ThreadOption.Publisher)
        {
        }

        public StateChangedAttribute(string key, ThreadOption threadOption)
        {
            Key = key;
            ThreadOption = threadOption;
        }

        public string Key { get; }

        public ThreadOption ThreadOption { get; set; }
    }
}
