/*
 * Stand-in for the host framework's action status mark (Torderel.Framework.ActionModel
 * .ActionStatusAttribute): the action manager calls the marked method (CommandStatusQueryResult)
 * of an active action context to learn whether the named action may run.
 */
using System;

namespace Torderel.Framework.ActionModel
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ActionStatusAttribute : Attribute
    {
        public ActionStatusAttribute(string action)
        {
            Action = action;
        }

        public string Action { get; }
    }
}
