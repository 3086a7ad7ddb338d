/*
 * The DMS error handler (see IDmsErrorHandler): it traces the error and shows the catalogue's
 * message for the code through the host's message manager.
 */
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Messages;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.Interface
{
    [Service(typeof(IDmsErrorHandler))]
    public class DmsErrorHandler : IDmsErrorHandler
    {
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        public void HandleError(string errorCode, params object[] args)
        {
            Tracer.Error("Torderel.PeldeRel.Interface", "{0} {1}", errorCode, string.Join(", ", args ?? new object[0]));
            WorkItem.Services.Get<IMessageManager>(true).Show(WorkItem, errorCode, args);
        }
    }
}
