/*
 * Stand-in for the host framework's state injection mark (Torderel.Framework.StateModel
 * .StateAttribute): the object builder fills the marked property or parameter with the value its
 * work item's State holds under the key.
 */
using System;

namespace Torderel.Framework.StateModel
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class StateAttribute : Attribute
    {
        public StateAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}
