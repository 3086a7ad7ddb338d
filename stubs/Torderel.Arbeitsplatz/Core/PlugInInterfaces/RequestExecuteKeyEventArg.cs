/*
 * Stand-in for the arguments of the workplace host's topic
 * topic://Torderel.Arbeitsplatz/PlugIn/RequestExecuteKey (Torderel.Arbeitsplatz.Core
 * .PlugInInterfaces.RequestExecuteKeyEventArg): for the shown view InstanceObject under
 * InstanceKey, a plug-in answers the execute key that restores the view and its DAP entry.
 */
using System;

namespace Torderel.Arbeitsplatz.Core.PlugInInterfaces
{
    public class RequestExecuteKeyEventArg : EventArgs
    {
        public RequestExecuteKeyEventArg(string instanceKey, object instanceObject)
        {
            InstanceKey = instanceKey;
            InstanceObject = instanceObject;
        }

        public string InstanceKey { get; }

        public object InstanceObject { get; }

        public string ExecuteKey { get; set; }

        public string DapEntry { get; set; }
    }
}
