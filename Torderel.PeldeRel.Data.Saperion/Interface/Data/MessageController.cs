/*
 * The message controller (see IMessageController): the message goes to the host's message manager.
 */
using Torderel.Framework.Messages;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.Interface.Data
{
    [Service(typeof(IMessageController))]
    public class MessageController : IMessageController
    {
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        public void ShowMessage(string messageKey, params object[] args)
        {
            WorkItem.Services.Get<IMessageManager>(true).Show(WorkItem, messageKey, args);
        }
    }
}
