/*
 * IDmsRestoreServiceWorkItem of the app components.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DocumentActions
{
    /// <summary>
    /// Takes documents out of the recycle bin for a user and an archive, with a report container
    /// passed by ref.
    /// </summary>
    public interface IDmsRestoreServiceWorkItem
    {
        void RemoveDocumentsFromRecyclebin(IList<string> documents, int userId, string archiveName, ref ReportContextContainer reportContextContainer);
        /// <summary>
        /// Does the same, but chooses the documents by multi-index request data instead of a list.
        /// </summary>
        void RemoveDocumentsFromRecyclebin(MultiIndexRequestData requestData, int userId, string archiveName, ref ReportContextContainer reportContextContainer);
    }
}
