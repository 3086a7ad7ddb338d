/*
 * IDmsMultiIndexHierarchicalDataWorkflowHandler of the app components.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog
{
    /// <summary>
    /// Receives the hierarchical data item that was selected. Its one method returns nothing, so
    /// any effect stays inside the implementation.
    /// </summary>
    public interface IDmsMultiIndexHierarchicalDataWorkflowHandler
    {
        void SelectHierarchicalDataItem(MultiIndexHierarchicalDataItem dataItem);
    }
}
