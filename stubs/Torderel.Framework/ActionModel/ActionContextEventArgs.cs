/*
 * Stand-in for the host framework's arguments of the action-context topics (Torderel.Framework
 * .ActionModel.ActionContextEventArgs): the context to activate, deactivate or remove.
 */
using System;

namespace Torderel.Framework.ActionModel
{
    public class ActionContextEventArgs : EventArgs
    {
        public ActionContextEventArgs(object actionContext)
            : this(actionContext, false, false)
        {
        }

        public ActionContextEventArgs(object actionContext, bool queryStatus)
            : this(actionContext, queryStatus, false)
        {
        }

        public ActionContextEventArgs(object actionContext, bool queryStatus, bool exclusive)
        {
            ActionContext = actionContext;
            QueryStatus = queryStatus;
            Exclusive = exclusive;
        }

        public object ActionContext { get; }

        /// <summary>When set, the statuses are queried again at once.</summary>
        public bool QueryStatus { get; }

        public bool Exclusive { get; }
    }
}
