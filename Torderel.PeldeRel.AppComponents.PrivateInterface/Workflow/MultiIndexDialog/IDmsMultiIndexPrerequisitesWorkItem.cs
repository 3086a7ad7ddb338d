/*
 * IDmsMultiIndexPrerequisitesWorkItem of the app components.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog
{
    /// <summary>
    /// A micropart work item whose one own method queries the document list for the request data
    /// and returns a bool.
    /// </summary>
    public interface IDmsMultiIndexPrerequisitesWorkItem : IDmsMicropartWorkItem
    {
        bool QueryDocumentList(MultiIndexRequestData requestData);
    }
}
