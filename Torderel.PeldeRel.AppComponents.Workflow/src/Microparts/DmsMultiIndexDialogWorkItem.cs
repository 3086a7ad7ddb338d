/*
 * Runs a modal work item that indexes many documents in one batch. ShowMultiIndexDialog requires
 * the workspace and view built during initialization. It stores the request data in the state
 * handler, loads the index fields into State and then shows the view. The other Request, Validate
 * and Remove members delegate to the field handler manager or the state handler, and return
 * results either directly or through State entries. Execute and Cancel go to the processing
 * service, which reports outcomes through the IDmsMultiIndexObserver methods because this work
 * item registers itself as its observer. OnTerminating releases the view, the workspace and the
 * cached services, in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Resources;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Modules;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Localization;
using Torderel.Framework.MicroParts.Interface;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;
using Torderel.Sdd.UI.ClientInterfaces;
using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

namespace Torderel.PeldeRel.AppComponents.Workflow.Microparts
{
    /// <summary>IDmsMultiIndexDialogWorkItem</summary>
    [WorkItem(typeof(IDmsMultiIndexDialogWorkItem))]
    public sealed class DmsMultiIndexDialogWorkItem
      : DmsBaseMicropartWorkItem, IDmsMultiIndexDialogWorkItem, IDmsMultiIndexObserver
    {
        #region private Members

        /// <summary>
        /// Caches for services that the private properties below resolve lazily from Services;
        /// ResetBusinessServices clears only the first two.
        /// </summary>
        private IDmsMultiIndexStateHandler _stateHandler;
        private IDmsMultiIndexFieldHandlerManager _fieldHandlerManager;
        private IDmsMultiIndexProcessingService _processingService;

        #endregion private Members

        #region interface-implementation - IDmsMultiIndexDialogWorkItem

        /// <summary>
        /// Shows the dialog. InitializeWorkspaces and InitializeSmartParts must already have
        /// created the workspace and view, or the guards throw a workflow exception that is
        /// recorded and rethrown unchanged.
        /// </summary>
        public void ShowMultiIndexDialog(MultiIndexRequestData requestData)
        {
            if (requestData == null)
            {
                throw new ArgumentNullException("requestData", "NO request-data given!");
            }
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Puzzle, MultiIndexDialogModule.ShowMultiIndexDialog, null, TraceCategory.Microparts, this))
            {
                try
                {
                    // Order matters: all three guards must pass before any fields are loaded or
                    // anything is shown.
                    GuardDialogWorkspace();
                    GuardDialogView();
                    GuardRequestData(requestData);
                    recorderScope.RecordInformation("OK");
                    
                    // The fields are put into State before Show, so they are in place when the
                    // view appears.
                    ProvideMultiIndexFields();

                    ISmartPartInfo mlgPropsInfo = GetMultiIndexDialogLayoutInfo();
                    // The workspace receives the view's control rather than the ISmartPart itself,
                    // together with the window settings built above.
                    MultiIndexWorkspace.Show(ToSmartPartControl(MultiIndexView), mlgPropsInfo);
                }
                catch (Exception e)
                {
                    // Shared error policy for every public entry point: exceptions the helper
                    // classifies as system exceptions pass through without being recorded; any
                    // other exception is recorded, then rethrown as is if it already is a
                    // DmsAppComponentsWorkflowException, otherwise wrapped in one with the
                    // original as inner exception.
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(MultiIndexDialogModule.ShowMultiIndexDialog, e);
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsWorkflowException("ERROR in ShowMultiIndexDialog", e);
                }
            }
        }

        /// <summary>
        /// Fetches the starting edit data for one field and hands it back through
        /// State["Microparts.EditingInfo"] instead of a return value; the two browsing variants
        /// below write the same key, so the last call wins.
        /// </summary>
        public void RequestInitialEditingInfo(MultiIndexField currentField)
        {
            if (currentField == null)
            {
                throw new ArgumentNullException("currentField", "NO current-field given!");
            }
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Information, MultiIndexDialogModule.RequestInitialEditingInfo, currentField.PhysicalName, TraceCategory.Microparts, this))
            {
                try
                {
                    MultiIndexFieldEditingInfo dataItem = FieldHandlerManager.RequestInitialEditingData(currentField);
                    recorderScope.RecordInformation("Initial data Ok");
                    State["Microparts.EditingInfo"] = dataItem;
                }
                catch (Exception e)
                {
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Puzzle, MultiIndexDialogModule.RequestInitialEditingInfo, TraceCategory.Microparts, e);
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsWorkflowException("ERROR in RequestInitialEditingInfo", e);
                }
            }
        }

        /// <summary>
        /// Returns the value-field group from the field handler manager. A null group, or a group
        /// whose ValueFields is null, is only recorded as a warning, so callers must cope with
        /// either case themselves.
        /// </summary>
        public MultiIndexValueFieldGroup RequestFieldGroupForField(MultiIndexValueField field)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }
            MultiIndexValueFieldGroup fieldGroupResult = null;
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Information, MultiIndexDialogModule.RequestFieldGroupForField, field.PhysicalName, TraceCategory.Microparts, this))
            {
                try
                {
                    fieldGroupResult = FieldHandlerManager.RequestFieldGroupForField(field);
                    if (fieldGroupResult != null)
                    {
                        recorderScope.RecordInformation("field-group Ok");
                        if (fieldGroupResult.ValueFields != null)
                        {
                            recorderScope.RecordInformation("ValueFields Ok!");
                        }
                        else
                        {
                            recorderScope.RecordInformation("WARNING: NO ValueFields!");
                        }
                    }
                    else
                    {
                        recorderScope.RecordInformation("WARNING: NO field-group!");
                    }
                }
                catch (Exception e)
                {
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Puzzle, MultiIndexDialogModule.RequestFieldGroupForField, TraceCategory.Microparts, e);
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsWorkflowException("ERROR in RequestFieldGroupForField", e);
                }
            }
            // Null when the manager found no group; exceptions never reach this line because every
            // catch path rethrows.
            return fieldGroupResult;
        }

        /// <summary>
        /// Only currentField is required; hierarchicalData is passed to the manager as given, null
        /// included.
        /// </summary>
        public MultiIndexHierarchicalDataItem RequestHierarchicalDataItemForField(MultiIndexField currentField, IBindingList hierarchicalData)
        {
            if (currentField == null)
            {
                throw new ArgumentNullException("currentField", "NO current-field given!");
            }
            MultiIndexHierarchicalDataItem dataItemResult = null;
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Information, MultiIndexDialogModule.RequestHierarchicalDataItemForField, currentField.PhysicalName, TraceCategory.Microparts, this))
            {
                try
                {
                    dataItemResult = FieldHandlerManager.RequestHierarchicalDataItemForField(currentField, hierarchicalData);
                }
                catch (Exception e)
                {
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Puzzle, MultiIndexDialogModule.RequestHierarchicalDataItemForField, TraceCategory.Microparts, e);
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsWorkflowException("ERROR in RequestHierarchicalDataItemForField", e);
                }
                // Reached only on success; records "OK" or "<null>" as the scope's return value so
                // that a missing item shows in the trace.
                recorderScope.SetScopeReturnValue((dataItemResult != null) ? "OK" : "<null>");
            }
            return dataItemResult;
        }

        /// <summary>
        /// Reverse of RequestHierarchicalDataItemForField: maps a chosen hierarchical item back to
        /// a field. Both arguments are required, and the scope is labelled with the item's Name
        /// rather than a field's PhysicalName.
        /// </summary>
        public MultiIndexField RequestFieldForHierarchicalDataItem(MultiIndexField currentField, MultiIndexHierarchicalDataItem dataItem)
        {
            if (currentField == null)
            {
                throw new ArgumentNullException("currentField", "NO current-field given!");
            }
            if (dataItem == null)
            {
                throw new ArgumentNullException("dataItem", "NO data.item given!");
            }
            MultiIndexField fieldResult = null;
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Information, MultiIndexDialogModule.RequestFieldForHierarchicalDataItem, dataItem.Name, TraceCategory.Microparts, this))
            {
                try
                {
                    fieldResult = FieldHandlerManager.RequestFieldForHierarchicalDataItem(currentField, dataItem);
                }
                catch (Exception e)
                {
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Puzzle, MultiIndexDialogModule.RequestFieldForHierarchicalDataItem, TraceCategory.Microparts, e);
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsWorkflowException("ERROR in RequestFieldForHierarchicalDataItem", e);
                }
                recorderScope.SetScopeReturnValue((fieldResult != null)? "OK" : "<null>");
            }
            return fieldResult;
        }

        /// <summary>
        /// fieldValue is not checked here and may be null or empty; the decision lies wholly with
        /// the field handler manager, and the boolean itself is recorded as the scope's return
        /// value.
        /// </summary>
        public bool ValidateFieldValueForField(MultiIndexField field, string fieldValue)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }
            bool validateResult = false;
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Information, MultiIndexDialogModule.ValidateFieldValueForField, field.PhysicalName, TraceCategory.Microparts, this))
            {
                try
                {
                    validateResult = FieldHandlerManager.ValidateFieldValueForField(field, fieldValue);
                }
                catch (Exception e)
                {
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Puzzle, MultiIndexDialogModule.ValidateFieldValueForField, TraceCategory.Microparts, e);
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsWorkflowException("ERROR in ValidateFieldValueForField", e);
                }
                recorderScope.SetScopeReturnValue(validateResult);
            }
            return validateResult;
        }

        /// <summary>
        /// Removal goes through the state handler, not the field handler manager; its boolean
        /// result is returned to the caller.
        /// </summary>
        public bool RemoveValueField(MultiIndexValueField valueField)
        {
            if (valueField == null)
            {
                throw new ArgumentNullException("valueField", "NO valueField given!");
            }
            bool removeResult;
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Information, MultiIndexDialogModule.RemoveValueField, valueField.PhysicalName, TraceCategory.Microparts, this))
            {
                try
                {
                    removeResult = StateHandler.RemoveMultiIndexValueField(null, valueField, false);
                    // This note is written whatever boolean came back; the actual outcome is
                    // recorded as the scope's return value below.
                    recorderScope.RecordInformation("field removed");
                }
                catch (Exception e)
                {
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Puzzle, MultiIndexDialogModule.RemoveValueField, TraceCategory.Microparts, e);
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsWorkflowException("ERROR in RemoveValueField", e);
                }
                recorderScope.SetScopeReturnValue(removeResult);
            }
            return removeResult;
        }

        /// <summary>
        /// Starts the batch run. The first access to ProcessingService registers this work item as
        /// observer, so outcomes are reported through OnRanToCompletion, OnCancelled or OnError,
        /// not through this call. An empty collection is not rejected here.
        /// </summary>
        public void ExecuteMultiIndexing(IReadOnlyCollection<MultiIndexValueField> inputFields)
        {
            if (inputFields == null)
            {
                throw new ArgumentNullException("inputFields", "NO input-fields given!");
            }
            // The field count is recorded as text; three input fields appear as "3" in the trace.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Information, MultiIndexDialogModule.ExecuteMultiIndexing, inputFields.Count.ToString(CultureInfo.CurrentCulture), TraceCategory.Microparts, this))
            {
                try
                {
                    ProcessingService.ExecuteMultiIndexing(inputFields);
                }
                catch (Exception e)
                {
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Puzzle, MultiIndexDialogModule.ExecuteMultiIndexing, TraceCategory.Microparts, e);
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsWorkflowException("ERROR in ExecuteMultiIndexing", e);
                }
            }
        }

        /// <summary>
        /// Forwards the cancel request without any precondition of its own; this work item reacts
        /// to a cancelled run only in OnCancelled.
        /// </summary>
        public void CancelMultiIndexing()
        {
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Information, MultiIndexDialogModule.CancelMultiIndexing, null, TraceCategory.Microparts, this))
            {
                try
                {
                    ProcessingService.CancelMultiIndexing();
                }
                catch (Exception e)
                {
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Puzzle, MultiIndexDialogModule.CancelMultiIndexing, TraceCategory.Microparts, e);
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsWorkflowException("ERROR in CancelMultiIndexing", e);
                }
            }
        }

        /// <summary>
        /// The service's answer is returned from inside the try, so the recorder scope is disposed
        /// after the value is obtained.
        /// </summary>
        public bool IsMultiIndexingRunning()
        {
            using (DmsRecorder.RecordScope(Reasons.Information, MultiIndexDialogModule.IsMultiIndexingRunning, null, TraceCategory.Microparts, this))
            {
                try
                {
                    return ProcessingService.IsMultiIndexingRunning();
                }
                catch (Exception e)
                {
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Puzzle, MultiIndexDialogModule.IsMultiIndexingRunning, TraceCategory.Microparts, e);
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsWorkflowException("ERROR in IsMultiIndexingRunning", e);
                }
            }
        }

        /// <summary>
        /// Browsing variant of RequestInitialEditingInfo: the manager builds the edit data by
        /// browsing, and the result overwrites the same State key. It is traced under the
        /// RequestInitialEditingInfo entry and told apart only by the recorded note.
        /// </summary>
        public void RequestInitialEditingInfoByBrowsing(MultiIndexField currentField)
        {
            if (currentField == null)
            {
                throw new ArgumentNullException("currentField", "NO current-field given!");
            }
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Information, MultiIndexDialogModule.RequestInitialEditingInfo, currentField.PhysicalName, TraceCategory.Microparts, this))
            {
                try
                {
                    recorderScope.RecordInformation("Using RequestInitialEditingInfoByBrowsing");
                    MultiIndexFieldEditingInfo dataItem = FieldHandlerManager.RequestInitialEditingDataByBrowsing(currentField);
                    recorderScope.RecordInformation("Initial data Ok");
                    State["Microparts.EditingInfo"] = dataItem;
                }
                catch (Exception e)
                {
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Puzzle, MultiIndexDialogModule.RequestInitialEditingInfo, TraceCategory.Microparts, e);
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsWorkflowException("ERROR in RequestInitialEditingInfoByBrowsing", e);
                }
            }
        }

        /// <summary>
        /// Asks the manager for reset edit data and publishes it under the same State key,
        /// replacing whatever an earlier request stored there; it is traced under the
        /// RequestInitialEditingInfo entry like the browsing variant.
        /// </summary>
        public void RequestResetInitialEditingDataForBrowsing(MultiIndexField currentField)
        {
            if (currentField == null)
            {
                throw new ArgumentNullException("currentField", "NO current-field given!");
            }
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Information, MultiIndexDialogModule.RequestInitialEditingInfo, currentField.PhysicalName, TraceCategory.Microparts, this))
            {
                try
                {
                    recorderScope.RecordInformation("Using RequestInitialEditingInfoByBrowsing");
                    MultiIndexFieldEditingInfo initialEditingData = FieldHandlerManager.RequestResetInitialEditingData(currentField);
                    recorderScope.RecordInformation("Initial data Ok");
                    State["Microparts.EditingInfo"] = initialEditingData;
                }
                catch (Exception e)
                {
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Puzzle, MultiIndexDialogModule.RequestInitialEditingInfo, TraceCategory.Microparts, e);
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsWorkflowException("ERROR in RequestInitialEditingInfoByBrowsing", e);
                }
            }
        }

        #endregion interface-implementation - IDmsMultiIndexDialogWorkItem

        #region interface-implementation - IDmsMultiIndexObserver

        /// <summary>
        /// Called from the micropart when all execution is finally done in the sense of ran to completion
        /// </summary>
        /// <param name="resultingErorDocs">
        /// outcome of the massindexing execution, contains all failed documents
        /// </param>
        public void OnRanToCompletion(IReadOnlyCollection<MultiIndexResultDocument> resultingErorDocs)
        {
            // Null and empty both count as full success: a message is shown and
            // State["Microparts.RequestCloseDialog"] is set to request closing. Otherwise the
            // number of failed documents is passed to the message, so four failures give 4, and
            // the report dialog lists them; no close is requested in that case.
            if ((resultingErorDocs == null) ||
                (resultingErorDocs.Count == 0))
            {
                // Completed
                MessageManager.Show("DMS89006");
                State["Microparts.RequestCloseDialog"] = true;
            }
            else
            {
                MessageManager.Show("DMS89007", resultingErorDocs.Count);
                ShowReportDialog(resultingErorDocs);
            }
        }

        /// <summary>
        /// Called from the micropart when execution were cancelled
        /// </summary>
        public void OnCancelled()
        {
            // After a cancel the dialog is asked to reset rather than close, through
            // State["Microparts.RequestResetDialog"].
            MessageManager.Show("DMS89008");
            State["Microparts.RequestResetDialog"] = true;
        }

        /// <summary>
        /// Called from the micropart when execution was terminated with exception
        /// </summary>
        /// <param name="exception">
        /// the exception occuring
        /// </param>
        public void OnError(Exception exception)
        {
            // A null exception still produces the message, with the placeholder text in place of
            // an exception message; the detailed exception dialog below appears only for a
            // non-null exception.
            string errorTextForMsg = (exception == null) ?
              "<keine Ausnahme vorhanden>" : exception.Message;
            MessageManager.Show("DMS89005", errorTextForMsg);

            if (exception != null)
            {
                // The caption uses the same resource key as the report dialog's title in
                // ShowReportDialog.
                ExceptionInfoDialog.Show(
                  ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_Microparts_MultiIndexDialog_Caption", "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text"),
                  ResourceDataManager.Get<System.Drawing.Icon>("PI_Dokumentenmanagement_System", "Torderel.PeldeRel.AppComponents.Microparts.Resources.Image"),
                  this,
                  exception);
            }
        }

        #endregion interface-implementation - IDmsMultiIndexObserver

        #region Micropart-WorkItem-flow Members

        /// <summary>
        /// Creates the view and keeps it in MultiIndexView, which GuardDialogView requires; it
        /// stays there until ReleaseSmartParts removes it.
        /// </summary>
        protected override void InitializeSmartParts()
        {
            using (DmsRecorder.RecordScope(Reasons.Information, MultiIndexDialogModule.InitializeSmartParts, null, TraceCategory.Microparts, this))
            {
                // smart-parts/views
                this.MultiIndexView = SmartPartManager.AddNewSmartPart(
                  "Microparts.MultiIndexDialogView", "Microparts.MultiIndexDialogView", this);

                base.InitializeSmartParts();
            }
        }

        /// <summary>
        /// Creates the SDI workspace that later hosts the view; GuardDialogWorkspace fails if this
        /// has not run.
        /// </summary>
        protected override void InitializeWorkspaces()
        {
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Information, MultiIndexDialogModule.InitializeWorkspaces, null, TraceCategory.Microparts, this))
            {
                MultiIndexWorkspace = WorkspaceManager.AddNewWorkspace(
                  "Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", "Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", this);
                recorderScope.RecordInformation("SDI workspace created");

                base.InitializeWorkspaces();
            }
        }

        /// <summary>
        /// Tear-down order: the view is removed before the workspace that hosted it, then the
        /// cached state handler and field handler manager are reset and dropped, and only then does
        /// base termination run. After this, ShowMultiIndexDialog fails its guards until both are
        /// created again.
        /// </summary>
        protected override void OnTerminating(CancelEventArgs args)
        {
            using (DmsRecorder.RecordScope(Reasons.Information, MultiIndexDialogModule.DialogOnTerminating, null, TraceCategory.Microparts, this))
            {
                ReleaseSmartParts();
                ReleaseWorkspaces();
                ResetBusinessServices();
                base.OnTerminating(args);
            }
        }

        #endregion Micropart-WorkItem-flow Members

        #region private Properties

        /// <summary>
        /// Set during initialization and cleared on termination; ShowMultiIndexDialog requires both
        /// to be non-null.
        /// </summary>
        private ISmartPart MultiIndexView { get; set; }
        private IWorkspace MultiIndexWorkspace { get; set; }

        /// <summary>
        /// Hides the base StateHandler member with the multi-index state handler. It is resolved
        /// from Services on first use and cached; if the lookup yields null, nothing is cached and
        /// the next access asks again.
        /// </summary>
        private new IDmsMultiIndexStateHandler StateHandler
        {
            get
            {
                return _stateHandler ?? (_stateHandler = Services.Get<IDmsMultiIndexStateHandler>());
            }
        }
        /// <summary>
        /// Same lazy lookup and caching as StateHandler.
        /// </summary>
        private IDmsMultiIndexFieldHandlerManager FieldHandlerManager
        {
            get
            {
                return _fieldHandlerManager ?? (_fieldHandlerManager = Services.Get<IDmsMultiIndexFieldHandlerManager>());
            }
        }

        /// <summary>
        /// Besides caching, the first successful lookup sets this work item as the service's
        /// observer, which is what routes run outcomes to OnRanToCompletion, OnCancelled and
        /// OnError. Every use of the service passes through here, so this wiring is in place before
        /// the first Execute or Cancel call reaches the service.
        /// </summary>
        private IDmsMultiIndexProcessingService ProcessingService
        {
            get
            {
                if (_processingService == null)
                {
                    _processingService = Services.Get<IDmsMultiIndexProcessingService>();
                    if (_processingService != null)
                    {
                        _processingService.MultiIndexObserver = this;
                    }
                }
                return _processingService;
            }
        }

        #endregion private Properties

        #region private Helper Members

        /// <summary>
        /// The guards throw workflow exceptions, so the catch in ShowMultiIndexDialog records them
        /// and rethrows them unchanged.
        /// </summary>
        private void GuardDialogWorkspace()
        {
            if (MultiIndexWorkspace == null)
            {
                throw new DmsAppComponentsWorkflowException("SDI-workspace is <null>");
            }
        }
        private void GuardDialogView()
        {
            if (MultiIndexView == null)
            {
                throw new DmsAppComponentsWorkflowException("dialog-view is <null>");
            }
        }

        /// <summary>
        /// Besides repeating the null check, this stores the request data in the state handler.
        /// GetMultiIndexDialogLayoutInfo later reads RequestData.ArchiveName from there, so this
        /// must run first.
        /// </summary>
        private void GuardRequestData(MultiIndexRequestData requestData)
        {
            if (requestData == null)
            {
                throw new ArgumentNullException("requestData", "NO request-data given!");
            }
            StateHandler.RequestData = requestData;
        }

        /// <summary>
        /// Builds the window settings. The view control is asked for its own WindowSmartPartInfo;
        /// when it offers none, a new one without minimize and maximize boxes is used instead.
        /// </summary>
        private ISmartPartInfo GetMultiIndexDialogLayoutInfo()
        {
            // get smart-part-infos from view
            // ... and set text and dialog-settings
            WindowSmartPartInfo mlgSpInfo = null;
            // A view control that is not an ISmartPartInfoProvider, or that returns a different
            // info type, falls through to the default settings.
            if (ToSmartPartControl(MultiIndexView) is ISmartPartInfoProvider sppControl)
            {
                mlgSpInfo = sppControl.GetSmartPartInfo(typeof(WindowSmartPartInfo)) as WindowSmartPartInfo;
            }
            if (mlgSpInfo == null)
            {
                mlgSpInfo = new WindowSmartPartInfo
                {
                  MinimizeBox = false,
                  MaximizeBox = false
                };
            }
            // Modal and title are applied even to settings supplied by the view, overriding its
            // values.
            mlgSpInfo.Modal = true;
            // The caption resource is formatted with the archive name taken from the stored
            // request data.
            mlgSpInfo.Title = FormatResourceString(
              "Torderel_PeldeRel_AppComponents_Microparts_MultiIndexDialog_Caption", StateHandler.RequestData.ArchiveName);
            return mlgSpInfo;
        }

        /// <summary>
        /// Removes and nulls the view only if present, so a second call does nothing.
        /// </summary>
        private void ReleaseSmartParts()
        {
            if (MultiIndexView != null)
            {
                SmartPartManager.RemoveSmartPart(MultiIndexView, this);
                MultiIndexView = null;
            }
        }

        private void ReleaseWorkspaces()
        {
            if (MultiIndexWorkspace != null)
            {
                WorkspaceManager.RemoveWorkspace(MultiIndexWorkspace, this);
                MultiIndexWorkspace = null;
            }
        }

        /// <summary>
        /// Resets each cached service and drops the cache, so the next use resolves it afresh from
        /// Services.
        /// </summary>
        private void ResetBusinessServices()
        {
            if (StateHandler != null)
            {
                StateHandler.Reset();
                _stateHandler = null;
            }
            if (FieldHandlerManager != null)
            {
                FieldHandlerManager.Reset();
                _fieldHandlerManager = null;
            }
        }

        /// <summary>
        /// Loads the index fields from the field provider and stores them in two places: in the
        /// state handler and in State["Microparts.State.DialogData"]. With no provider, both are
        /// left untouched and only a warning is recorded. If the provider returns null, the state
        /// handler receives null but State is not written.
        /// </summary>
        private void ProvideMultiIndexFields()
        {
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Information, MultiIndexDialogModule.ProvideMultiIndexFields, null, TraceCategory.Microparts, this))
            {
                IReadOnlyCollection<MultiIndexField> multiIndexingFields = null;
                IDmsMultiIndexFieldProvider fieldCollectionProvider = Services.Get<IDmsMultiIndexFieldProvider>();

                if (fieldCollectionProvider != null)
                {
                    multiIndexingFields = fieldCollectionProvider.GetMultiIndexFields();
                    StateHandler.FieldsCollection = multiIndexingFields;
                }
                else
                {
                    recorderScope.RecordInformation("WARNING: field-provider is <null>");
                }

                if (multiIndexingFields != null)
                {
                    recorderScope.RecordInformation("fields-count {0}", multiIndexingFields.Count);
                    State["Microparts.State.DialogData"] = multiIndexingFields;
                }
            }
        }

        /// <summary>
        /// Builds the failure report. Each failed document gets one row with its action result,
        /// document number and error description. A fixed remark line and a text combining the
        /// distinct error hints are added, and ShowReport(true) then displays it.
        /// </summary>
        private void ShowReportDialog(IReadOnlyCollection<MultiIndexResultDocument> resultingErorDocs)
        {
            // Resolved from DmsServiceProvider rather than from the work item's Services.
            IDmsReportDialogService reportDialogService = DmsServiceProvider.GetService<IDmsReportDialogService>(null);

            reportDialogService.Init(null, (short)3);
            reportDialogService.SetTitle(ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_Microparts_MultiIndexDialog_Caption", "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text"));
            // setting headers
            reportDialogService.SetColHeaderText((short)0, "Status");
            reportDialogService.SetColHeaderText((short)1, "Dokumentnr.");
            reportDialogService.SetColHeaderText((short)2, "Name");

            // Stays null when no document carries a hint; SetResolveHintText then sets no hint.
            IDictionary<int, string> hintTextList = null;
            // add items to report dialog
            foreach (MultiIndexResultDocument resultDocument in resultingErorDocs)
            {
                reportDialogService.AddReportItem((short)0, resultDocument.ActionResult.ToString());
                reportDialogService.AddReportItem((short)1, resultDocument.DocumentNumber);
                reportDialogService.AddReportItem((short)2, resultDocument.ErrorDescription);
                if (!string.IsNullOrEmpty(resultDocument.ErrorHint))
                {
                    // The helper may create the dictionary, so its return value must be stored
                    // back.
                    hintTextList = TryAddToHintTextList(hintTextList, resultDocument.ErrorHint);
                }
            }
            // setting additinonal remarks and hins at least
            reportDialogService.SetRemarkText("Hinweis: die nachfolgenden Dokumente konnten nicht massenindexiert werden:");
            // Runs after the loop so that every hint has been collected before they are joined.
            SetResolveHintText(hintTextList, reportDialogService);

            reportDialogService.ShowReport(true);
        }

        /// <summary>
        /// Collects distinct hint texts keyed by their string hash, creating the dictionary on
        /// first use. For example, three documents with hints "A", "A" and "B" leave two entries,
        /// "A" and "B".
        /// </summary>
        private IDictionary<int, string> TryAddToHintTextList(IDictionary<int, string> hintTextList, string hintText)
        {
            IDictionary<int, string> hintTextListResult = hintTextList;
            if(hintTextListResult == null)
            {
                hintTextListResult = new Dictionary<int, string>();
            }

            // prevent from adding equal hint-text more than once
            int hash = hintText.GetHashCode();
            while (hintTextListResult.ContainsKey(hash) && !string.Equals(hintTextListResult[hash], hintText, StringComparison.Ordinal))
            {
                hash = unchecked(hash + 1);
            }
            if (!hintTextListResult.ContainsKey(hash))
            {
                hintTextListResult.Add(hash, hintText);
            }
            return hintTextListResult;
        }

        /// <summary>
        /// Joins the collected hints with a blank line between them and passes the result as the
        /// resolve hint; "A" and "B" become "A\n\nB". Nothing is set when there are no hints or no
        /// report service.
        /// </summary>
        private void SetResolveHintText(IDictionary<int, string> hintTextList, IDmsReportDialogService reportDialogService)
        {
            if ((hintTextList != null) &&
                (hintTextList.Count > 0) &&
                (reportDialogService != null))
            {
                StringBuilder finalHintText = new StringBuilder();
                foreach (KeyValuePair<int, string> keyValuePair in hintTextList)
                {
                    // The separator goes only between entries, never before the first one.
                    if (finalHintText.Length > 0)
                    {
                        finalHintText.Append("\n\n");
                    }
                    finalHintText.Append(keyValuePair.Value);
                }
                reportDialogService.SetResolveHint(finalHintText.ToString());
            }
        }

        #endregion private Helper Members
    }
}
