/*
 * Stand-in implementation of the host's action manager (see IActionManager), registered as a
 * service of the root work item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Torderel.Framework.EventModel;
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.ActionModel
{
    [Service(typeof(IActionManager))]
    public sealed class ActionManager : IActionManager
    {
        private readonly List<object> activeContexts = new List<object>();
        private readonly Dictionary<string, CommandStatusQueryResult> statuses = new Dictionary<string, CommandStatusQueryResult>();

        [EventSubscription("topic://IActionManager/ActivateActionContext")]
        public void OnActivateActionContext(object sender, ActionContextEventArgs e)
        {
            if (e.ActionContext == null)
                return;
            if (e.Exclusive)
                activeContexts.Clear();
            if (!activeContexts.Contains(e.ActionContext))
                activeContexts.Add(e.ActionContext);
            if (e.QueryStatus)
                QueryStatus();
        }

        [EventSubscription("topic://IActionManager/DeactivateActionContext")]
        public void OnDeactivateActionContext(object sender, ActionContextEventArgs e)
        {
            activeContexts.Remove(e.ActionContext);
            if (e.QueryStatus)
                QueryStatus();
        }

        [EventSubscription("topic://IActionManager/RemoveActionContext")]
        public void OnRemoveActionContext(object sender, ActionContextEventArgs e)
        {
            activeContexts.Remove(e.ActionContext);
        }

        public void QueryStatus()
        {
            statuses.Clear();
            foreach (var context in activeContexts.ToList())
                QueryStatus(context);
        }

        public void QueryStatus(object actionContext)
        {
            foreach (var method in actionContext.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                foreach (ActionStatusAttribute attribute in method.GetCustomAttributes(typeof(ActionStatusAttribute), true))
                {
                    var status = new CommandStatusQueryResult(attribute.Action);
                    Invoke(method, actionContext, status);
                    statuses[attribute.Action] = status;
                }
            }
        }

        public CommandStatusQueryResult GetStatus(string action)
        {
            CommandStatusQueryResult status;
            return statuses.TryGetValue(action, out status) ? status : null;
        }

        public bool Execute(string action)
        {
            return Execute(action, null);
        }

        public bool Execute(string action, object parameter)
        {
            QueryStatus();
            var status = GetStatus(action);
            if (status != null && !status.Executable)
                return false;
            bool executed = false;
            foreach (var context in activeContexts.ToList())
            {
                foreach (var method in context.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (method.GetCustomAttributes(typeof(ActionTargetAttribute), true)
                              .Cast<ActionTargetAttribute>().Any(attribute => attribute.Action == action))
                    {
                        if (method.GetParameters().Length == 1)
                            Invoke(method, context, parameter);
                        else
                            Invoke(method, context);
                        executed = true;
                    }
                }
            }
            return executed;
        }

        private static void Invoke(MethodInfo method, object target, params object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException exception)
            {
                throw exception.InnerException ?? exception;
            }
        }
    }
}
