/*
 * A field handler of the multi-index dialog that lets the user choose a value from a hierarchy
 * (the filing plan) in a view of its own, and gives the field a chosen item sets.
 */
using System.ComponentModel;

namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public interface IMultiIndexHierarchicalDataViewProvider
    {
        MultiIndexHierarchicalDataItem RequestHierarchicalDataView(MultiIndexField field, IBindingList hierarchicalData, MultiIndexHierarchicalDataPresentationInfo presentationInfo);

        MultiIndexField RequestFieldForHierarchicalDataItem(MultiIndexField currentField, MultiIndexHierarchicalDataItem dataItem);
    }
}
