/*
 * IDmsPurgeServiceWorkItem of the app components: deletes documents of the recycle bin for good,
 * given by their ids or by the request of a result list.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.DocumentActions
{
    public interface IDmsPurgeServiceWorkItem
    {
        void PurgeDocumentsFromRecyclebin(IList<string> documents, int userId, string archiveName);
        void PurgeDocumentsFromRecyclebin(MultiIndexRequestData requestData, int userId, string archiveName);
    }
}
