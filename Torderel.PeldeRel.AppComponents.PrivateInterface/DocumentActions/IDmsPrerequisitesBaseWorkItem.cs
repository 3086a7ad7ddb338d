/*
 * IDmsPrerequisitesBaseWorkItem of the app components.
 */
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.DocumentActions
{
    /// <summary>
    /// Queries a document list for a multi-index request; the bool is the only result the caller
    /// gets back.
    /// </summary>
    public interface IDmsPrerequisitesBaseWorkItem
    {
        bool QueryDocumentList(MultiIndexRequestData requestData);
    }
}
