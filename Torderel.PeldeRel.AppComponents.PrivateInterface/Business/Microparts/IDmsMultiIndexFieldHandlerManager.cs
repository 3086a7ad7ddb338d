/*
 * IDmsMultiIndexFieldHandlerManager of the app components.
 */
using System.ComponentModel;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    /// <summary>
    /// Answers the multi-index dialog's requests about a field: its initial editing info, the group
    /// of a value field, the hierarchical item for a field and the field for an item, and whether a
    /// value is valid for it.
    /// </summary>
    public interface IDmsMultiIndexFieldHandlerManager
    {
        /// <summary>
        /// The browsing extension returns this result unchanged.
        /// </summary>
        MultiIndexFieldEditingInfo RequestInitialEditingData(MultiIndexField field);
        MultiIndexValueFieldGroup RequestFieldGroupForField(MultiIndexValueField field);
        MultiIndexHierarchicalDataItem RequestHierarchicalDataItemForField(MultiIndexField currentField, IBindingList hierarchicalData);
        MultiIndexField RequestFieldForHierarchicalDataItem(MultiIndexField currentField, MultiIndexHierarchicalDataItem dataItem);
        bool ValidateFieldValueForField(MultiIndexField field, string fieldValue);
        void Reset();
    }
}
