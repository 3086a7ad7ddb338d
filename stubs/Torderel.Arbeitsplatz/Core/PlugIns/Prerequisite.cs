/*
 * Stand-in for the workplace host's prerequisite (Torderel.Arbeitsplatz.Core.PlugIns.Prerequisite):
 * a check a plug-in hands the host through IPrerequisitesEntryPoint. The host runs Check and, when
 * the check is not fulfilled, locks the function keys listed for failure; the plug-in's entry
 * point receives the checked prerequisites in IUIWorkItemEntryPoint.Init.
 */
using System.Collections.Generic;

namespace Torderel.Arbeitsplatz.Core.PlugIns
{
    public abstract class Prerequisite
    {
        /// <param name="componentId">The component (K...) the check belongs to.</param>
        /// <param name="functionKeysToLockOnFailure">The function keys locked when the check fails.</param>
        protected Prerequisite(string componentId, IList<string> functionKeysToLockOnFailure)
        {
            ComponentId = componentId;
            FunctionKeysToLockOnFailure = functionKeysToLockOnFailure ?? new List<string>();
        }

        public string ComponentId { get; }

        public IList<string> FunctionKeysToLockOnFailure { get; }

        public bool IsFulfilled { get; protected set; }

        public abstract void Check();
    }
}
