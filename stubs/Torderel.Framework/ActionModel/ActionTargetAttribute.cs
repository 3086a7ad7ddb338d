/*
 * Stand-in for the host framework's action handler mark (Torderel.Framework.ActionModel
 * .ActionTargetAttribute): the action manager calls the marked parameterless method of an active
 * action context when the named action is executed.
 */
using System;

namespace Torderel.Framework.ActionModel
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ActionTargetAttribute : Attribute
    {
        public ActionTargetAttribute(string action)
        {
            Action = action;
        }

        public string Action { get; }
    }
}
