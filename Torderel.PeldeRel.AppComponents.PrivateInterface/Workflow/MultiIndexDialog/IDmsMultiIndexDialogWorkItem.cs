/*
 * IDmsMultiIndexDialogWorkItem of the app components.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog
{
    /// <summary>
    /// Extends IDmsMicropartWorkItem, so an implementer must also return itself as a WorkItem
    /// through AsWorkItem.
    /// </summary>
    public interface IDmsMultiIndexDialogWorkItem : IDmsMicropartWorkItem
    {
        void ShowMultiIndexDialog(MultiIndexRequestData requestData);
        void RequestInitialEditingInfo(MultiIndexField currentField);
        MultiIndexValueFieldGroup RequestFieldGroupForField(MultiIndexValueField field);
        /// <summary>
        /// Takes the current field and the bindable hierarchical data, and returns one data item
        /// from it.
        /// </summary>
        MultiIndexHierarchicalDataItem RequestHierarchicalDataItemForField(MultiIndexField currentField, IBindingList hierarchicalData);
        /// <summary>
        /// Works the other way round from the method above: it maps a hierarchical data item back
        /// to a field.
        /// </summary>
        MultiIndexField RequestFieldForHierarchicalDataItem(MultiIndexField currentField, MultiIndexHierarchicalDataItem dataItem);
        /// <summary>
        /// Checks a raw string value against one field and returns the outcome as a bool.
        /// </summary>
        bool ValidateFieldValueForField(MultiIndexField field, string fieldValue);
        bool RemoveValueField(MultiIndexValueField valueField);
        /// <summary>
        /// The input fields arrive as an IReadOnlyCollection, which offers no add or remove.
        /// </summary>
        void ExecuteMultiIndexing(IReadOnlyCollection<MultiIndexValueField> inputFields);
        void CancelMultiIndexing();
        bool IsMultiIndexingRunning();
        /// <summary>
        /// These are the browsing versions for the current field: the first requests editing info
        /// by browsing, the next resets the data held for browsing.
        /// </summary>
        void RequestInitialEditingInfoByBrowsing(MultiIndexField currentField);
        void RequestResetInitialEditingDataForBrowsing(MultiIndexField currentField);
    }
}
