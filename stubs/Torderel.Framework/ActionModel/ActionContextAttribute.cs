/*
 * Stand-in for the host framework's action context mark (Torderel.Framework.ActionModel
 * .ActionContextAttribute): a class whose action targets and statuses count while it is active;
 * the name says where the context belongs (work item, view, control, application).
 */
using System;

namespace Torderel.Framework.ActionModel
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionContextAttribute : Attribute
    {
        public ActionContextAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
