/*
 * IDmsPurgeServiceWorkItem of the app components.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DocumentActions
{
    public interface IDmsPurgeServiceWorkItem
    {
        void PurgeDocumentsFromRecyclebin(IList<string> documents, int userId, string archiveName);
        void PurgeDocumentsFromRecyclebin(MultiIndexRequestData requestData, int userId, string archiveName);
    }
}
