/*
 * Stand-in for the document tray's rules engine (IRulesEngine): it keeps the masks it serves and
 * its switch; the tray's rules that fill fields from other fields are not configured here, so
 * running them changes nothing.
 */
using System.Collections.Generic;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace PeldeRel.Dokumentekorb.Host
{
    [Service(typeof(IRulesEngine))]
    public class RulesEngine : IRulesEngine
    {
        private readonly List<object> targets = new List<object>();

        public bool IsEnabled { get; set; } = true;

        public void AddTarget(object target)
        {
            if (!targets.Contains(target))
                targets.Add(target);
        }

        public void ExecuteRules(object target, RuleTrigger trigger)
        {
        }
    }
}
