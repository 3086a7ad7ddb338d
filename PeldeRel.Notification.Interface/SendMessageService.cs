/*
 * The notification's messages (see ISendMessageService). A filter's name is the name of the saved
 * query with its GUID among the DMS contexts of the navigation. Sending records the time of the
 * check of each filter in %TEMP%/lastDMSDocCheck<guid>.txt and shows the notification through the
 * host's message manager (key PeldeRel.Notification.Message with the name and the filters' names).
 * The documents a filter finds are counted in the archive, which is not reached here, so only a
 * notification that is to show even without new documents (force) is shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Torderel.Framework.Messages;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.Business.Context;
using Torderel.PeldeRel.Business.Queries;

namespace PeldeRel.Notification.Interface
{
    [Service(typeof(ISendMessageService), AddOnDemand = true)]
    public sealed class SendMessageService : ISendMessageService
    {
        private readonly IContextManager contextManager;
        private readonly IQueryManager queryManager;
        private readonly IMessageManager messageManager;

        public SendMessageService([ServiceDependency] IContextManager contextManager, [ServiceDependency] IQueryManager queryManager,
                                  [ServiceDependency] IMessageManager messageManager)
        {
            this.contextManager = contextManager;
            this.queryManager = queryManager;
            this.messageManager = messageManager;
        }

        public string GetFilterName(string filterGuid)
        {
            Guid guid;
            if (!Guid.TryParse(filterGuid, out guid))
                return string.Empty;
            return contextManager.GetNavDMSContextCollection().SelectMany(queryManager.GetQueriesByContext)
                                 .Where(query => query.Guid == guid).Select(query => query.Name).FirstOrDefault() ?? string.Empty;
        }

        public void SendMessage(string filterGuids, string name, int lifetime, bool force)
        {
            var guids = (filterGuids ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Where(Utilities.IsGuid).Select(Guid.Parse).ToList();
            foreach (Guid guid in guids)
                File.WriteAllText(Path.GetTempPath() + "lastDMSDocCheck" + guid + ".txt", DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"), Encoding.Default);
            if (force)
                messageManager.Show("PeldeRel.Notification.Message", new object[] { name }.Concat(guids.Select(guid => (object)GetFilterName(guid.ToString()))).ToArray());
        }
    }
}
