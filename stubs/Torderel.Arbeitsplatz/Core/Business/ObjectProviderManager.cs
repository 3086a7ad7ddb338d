/*
 * Stand-in implementation of the workplace host's object provider (see IObjectProviderManager): it
 * looks the key up in the type catalog, builds the work item as a child of the calling work item
 * (else of the root), puts the arguments into its State and runs it.
 */
using System.Collections.Generic;
using System.Linq;
using Torderel.Arbeitsplatz.Core.Interface.Services.Business;
using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Arbeitsplatz.Core.Business
{
    [Service(typeof(IObjectProviderManager))]
    public sealed class ObjectProviderManager : IObjectProviderManager
    {
        private readonly WorkItem rootWorkItem;
        private readonly ITypeCatalog typeCatalog;

        [InjectionConstructor]
        public ObjectProviderManager([ServiceDependency] WorkItem workItem, [ServiceDependency] ITypeCatalog typeCatalog)
        {
            rootWorkItem = workItem.RootWorkItem;
            this.typeCatalog = typeCatalog;
        }

        public void RunObject(string objectKey, string instanceKey, IDictionary<string, object> arguments, object caller)
        {
            Tracer.Information("Torderel.Arbeitsplatz.ObjectProvider", "RunObject {0} ({1})", objectKey,
                string.Join(", ", (arguments ?? new Dictionary<string, object>()).Select(argument => argument.Key + "=" + argument.Value)));
            var type = typeCatalog.GetRegisteredType(objectKey);
            if (type == null)
            {
                Tracer.Information("Torderel.Arbeitsplatz.ObjectProvider", "No object is registered under {0}", objectKey);
                return;
            }
            WorkItem parent = caller as WorkItem ?? rootWorkItem;
            var workItem = (WorkItem)parent.WorkItems.AddNew(type, instanceKey);
            if (arguments != null)
            {
                foreach (var argument in arguments)
                    workItem.State[argument.Key] = argument.Value;
            }
            workItem.Run();
        }
    }
}
