/*
 * Stand-in implementation of the source of one action (see IActionSource). A bound event runs the
 * action through the action manager; after each run and when a status binding is made, the
 * statuses are asked for and the bound properties set from the action's status (an action without
 * a status handler leaves them).
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Torderel.Framework.ActionModel
{
    public sealed class ActionSource : IActionSource
    {
        private readonly IActionManager actionManager;
        private readonly string actionKey;
        private readonly List<EventBinding> eventBindings = new List<EventBinding>();
        private readonly List<IActionTargetAdapter> adapters = new List<IActionTargetAdapter>();
        private readonly List<KeyValuePair<object, KeyValuePair<string, string>>> statusBindings = new List<KeyValuePair<object, KeyValuePair<string, string>>>();

        public ActionSource(IActionManager actionManager, string actionKey)
        {
            this.actionManager = actionManager;
            this.actionKey = actionKey;
        }

        public void AddNewActionTargetBinding(object target, string eventName)
        {
            eventBindings.Add(new EventBinding(target, eventName, () =>
            {
                actionManager.Execute(actionKey);
                UpdateStatus();
            }));
        }

        /// <summary>Runs the action, as a bound event does.</summary>
        public void Execute()
        {
            actionManager.Execute(actionKey);
            UpdateStatus();
        }

        public void AddNewActionTargetBinding(IActionTargetAdapter targetAdapter)
        {
            targetAdapter.Bind();
            adapters.Add(targetAdapter);
        }

        public void AddNewActionStatusBinding(object target, string propertyName, string statusName)
        {
            statusBindings.Add(new KeyValuePair<object, KeyValuePair<string, string>>(target, new KeyValuePair<string, string>(propertyName, statusName)));
            UpdateStatus();
        }

        public void RemoveBindings(object target)
        {
            foreach (var binding in eventBindings.Where(binding => binding.Target == target).ToList())
            {
                binding.Remove();
                eventBindings.Remove(binding);
            }
            foreach (var adapter in adapters.Where(adapter => adapter.Target == target).ToList())
            {
                adapter.Unbind();
                adapters.Remove(adapter);
            }
            statusBindings.RemoveAll(binding => binding.Key == target);
        }

        private void UpdateStatus()
        {
            actionManager.QueryStatus();
            var status = actionManager.GetStatus(actionKey);
            if (status == null)
                return;
            foreach (var binding in statusBindings)
            {
                object value = typeof(CommandStatusQueryResult).GetProperty(binding.Value.Value)?.GetValue(status, null);
                binding.Key.GetType().GetProperty(binding.Value.Key, BindingFlags.Public | BindingFlags.Instance)?.SetValue(binding.Key, value, null);
            }
        }
    }
}
