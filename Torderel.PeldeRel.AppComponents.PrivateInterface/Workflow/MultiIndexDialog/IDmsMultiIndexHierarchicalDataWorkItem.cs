/*
 * IDmsMultiIndexHierarchicalDataWorkItem of the app components.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using System.ComponentModel;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog
{
    public interface IDmsMultiIndexHierarchicalDataWorkItem : IDmsMicropartWorkItem
    {
        /// <summary>
        /// Takes the current field, the bindable hierarchical data and the presentation info, and
        /// returns one item. It has the same shape as RequestHierarchicalDataItemForField, plus the
        /// presentation info.
        /// </summary>
        MultiIndexHierarchicalDataItem ShowHierarchicalData(MultiIndexField currentField, IBindingList hierarchicalData, MultiIndexHierarchicalDataPresentationInfo presentationInfo);
    }
}
