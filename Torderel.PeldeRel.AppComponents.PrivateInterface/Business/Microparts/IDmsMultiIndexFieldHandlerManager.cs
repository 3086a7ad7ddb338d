/*
 * IDmsMultiIndexFieldHandlerManager of the app components.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    public interface IDmsMultiIndexFieldHandlerManager
    {
        MultiIndexFieldEditingInfo RequestInitialEditingData(MultiIndexField field);
        MultiIndexValueFieldGroup RequestFieldGroupForField(MultiIndexValueField field);
        MultiIndexHierarchicalDataItem RequestHierarchicalDataItemForField(MultiIndexField currentField, IBindingList hierarchicalData);
        MultiIndexField RequestFieldForHierarchicalDataItem(MultiIndexField currentField, MultiIndexHierarchicalDataItem dataItem);
        bool ValidateFieldValueForField(MultiIndexField field, string fieldValue);
        void Reset();
    }
}
