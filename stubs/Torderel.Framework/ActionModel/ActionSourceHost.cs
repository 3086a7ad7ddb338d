/*
 * Stand-in implementation of the action source host of the shell's main window (see
 * IActionSourceHost), an item of the root work item: one source per action key, and whether the
 * window's menus and tool bars answer actions.
 */
using System.Collections.Generic;
using Torderel.Framework.ServiceModel;

namespace Torderel.Framework.ActionModel
{
    public sealed class ActionSourceHost : IActionSourceHost
    {
        private readonly Dictionary<string, ActionSource> sources = new Dictionary<string, ActionSource>();

        [ServiceDependency]
        public IActionManager ActionManager { get; set; }

        public bool IsActive { get; set; }

        public ActionSource GetActionSource(string actionKey)
        {
            ActionSource source;
            if (!sources.TryGetValue(actionKey, out source))
                sources[actionKey] = source = new ActionSource(ActionManager, actionKey);
            return source;
        }
    }
}
