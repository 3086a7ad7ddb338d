/*
 * IDmsMultiIndexDialogWorkItem of the app components.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Localization;
using Torderel.Framework.MicroParts.Interface;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Resources;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Modules;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog
{
    public interface IDmsMultiIndexDialogWorkItem : IDmsMicropartWorkItem
    {
        void ShowMultiIndexDialog(MultiIndexRequestData requestData);
        void RequestInitialEditingInfo(MultiIndexField currentField);
        MultiIndexValueFieldGroup RequestFieldGroupForField(MultiIndexValueField field);
        MultiIndexHierarchicalDataItem RequestHierarchicalDataItemForField(MultiIndexField currentField, IBindingList hierarchicalData);
        MultiIndexField RequestFieldForHierarchicalDataItem(MultiIndexField currentField, MultiIndexHierarchicalDataItem dataItem);
        bool ValidateFieldValueForField(MultiIndexField field, string fieldValue);
        bool RemoveValueField(MultiIndexValueField valueField);
        void ExecuteMultiIndexing(IReadOnlyCollection<MultiIndexValueField> inputFields);
        void CancelMultiIndexing();
        bool IsMultiIndexingRunning();
        void RequestInitialEditingInfoByBrowsing(MultiIndexField currentField);
        void RequestResetInitialEditingDataForBrowsing(MultiIndexField currentField);
    }
}
