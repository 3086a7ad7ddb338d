/*
 * IDmsDeleteServiceWorkItem of the app components.
 */
using System.Collections.Generic;
using System;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DocumentActions
{
    /// <summary>
    /// Moves documents to the recycle bin for a user and an archive.
    /// </summary>
    public interface IDmsDeleteServiceWorkItem
    {
        void MoveDocumentsToRecyclebin(IList<string> documents, int userId, string archiveName);
        /// <summary>
        /// Does the same, but takes the documents from multi-index request data instead of a list.
        /// </summary>
        void MoveDocumentsToRecyclebin(MultiIndexRequestData requestData, int userId, String archiveName);
    }
}
