/*
 * Holds the report list behind the dialog. Initialize creates a model of the type registered for
 * IDmsReportListModel, gives it the requested number of data columns and stores it on a
 * state-handler service fetched lazily from Services. SetColumnHeaderText and AddColumnData fetch
 * that model back from the handler and throw a workflow exception if Initialize has not stored
 * one. On termination the model is removed from Items, and the handler is reset and dropped.
 * Failures are logged and wrapped the same way as in the dialog work item.
 */
using System;
using Torderel.PeldeRel.AppComponents.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.ReportDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.ReportDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;

namespace Torderel.PeldeRel.AppComponents.Workflow.Microparts
{
	[WorkItem(typeof(IDmsReportListWorkItem))]
    public sealed class DmsReportListWorkItem : DmsBaseMicropartWorkItem, IDmsReportListWorkItem
    {
        /// <summary>
        /// Cached handler. It stays null until the property is first read, and ResetState sets it
        /// back to null so that a later read fetches it again.
        /// </summary>
        private IDmsReportListStateHandler _reportListStateHandler = null;
        
        private IDmsReportListStateHandler ReportListStateHandler
        {
            get
            {
                // Only a non-null result is kept; if the lookup returns null, the next read tries
                // again.
                if (_reportListStateHandler == null)
                {
                    _reportListStateHandler = Services.Get<IDmsReportListStateHandler>();
                }
                return _reportListStateHandler;
            }
        }

        #region IDmsReportListWorkflowHandler Members

        /// <summary>
        /// Each call builds a new model and replaces the one on the handler. Header texts and
        /// values set earlier belong to the replaced model.
        /// </summary>
        public void Initialize(int numberOfColumns)
        {
            try
            {
                // The model is created through Items.AddNew, so it lives in this work item's Items
                // collection; ResetState removes it from there.
                IDmsReportListModel reportListModel = CreateReportListModel();
                reportListModel.InitializeDataColumns(numberOfColumns);
                ReportListStateHandler.ReportListModel = reportListModel;
            }
            catch (Exception e)
            {
                if (DmsExceptionHelper.IsSystemException(e)) throw;

                DmsRecorder.RecordError(
                    Reasons.ApplicationFailed,
                    ReportDialogModule.ListInitialize,
                    TraceCategory.Microparts,
                    e);

                if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) throw;

                throw new DmsAppComponentsWorkflowException("error in Initialize", e);
            }
        }

        public void SetColumnHeaderText(int columnIndex, string headerText)
        {
            try
            {
                // Index checks, if any, are left to the model; this method only guards against a
                // missing model.
                GuardReportListModel().SetColumnHeader(columnIndex, headerText);
            }
            catch (Exception e)
            {
                if (DmsExceptionHelper.IsSystemException(e)) throw;

                DmsRecorder.RecordError(
                    Reasons.ApplicationFailed,
                    ReportDialogModule.ListSetColumnHeaderText,
                    TraceCategory.Microparts,
                    e);

                if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) throw;

                throw new DmsAppComponentsWorkflowException("error in SetColumnHeaderText", e);
            }
        }
        public void AddColumnData<TData>(int columnIndex, TData data)
        {
            try
            {
                // columnIndex and the typed value go to the model unchanged. A missing model
                // raises the guard's workflow exception, which the catch records once and rethrows
                // unchanged.
                GuardReportListModel().AddColumnValue<TData>(columnIndex, data);
            }
            catch (Exception e)
            {
                if (DmsExceptionHelper.IsSystemException(e)) throw;

                DmsRecorder.RecordError(
                    Reasons.InternalActionOfSender,
                    ReportDialogModule.ListAddColumnData,
                    TraceCategory.Microparts,
                    e);

                if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) throw;

                throw new DmsAppComponentsWorkflowException("error in AddColumnData", e);
            }
        }
        #endregion

        /// <summary>
        /// Resets the state before the base handler runs, so the model and the handler are released
        /// on termination.
        /// </summary>
        protected override void OnTerminated()
        {
            using (DmsRecorder.RecordScope(
                Reasons.InternalActionOfSender,
                ReportDialogModule.ListOnTerminated,
                null,
                TraceCategory.Microparts,
                this))
            {

                ResetState();
                base.OnTerminated();
            }
        }

        #region helper-methods

        /// <summary>
        /// Returns the report list model.
        /// </summary>
        /// <remarks>
        /// If the property "ReportListModel" is <c>null</c> an exception
        /// will be thrown.
        /// </remarks>
        /// <returns>IDmsReportListModel instance</returns>
        /// <exception cref="DmsAppComponentsWorkflowException">
        /// thrown if model is <c>null</c>.
        /// </exception>
        private IDmsReportListModel GuardReportListModel()
        {
            // Reading through the property may be the first access, which triggers the lazy
            // handler lookup.
            IDmsReportListModel model = ReportListStateHandler.ReportListModel;
            if (model == null)
            {
                throw new DmsAppComponentsWorkflowException("report-list-model is <null>");
            }
            return model;
        }

        /// <summary>
        /// Resolves the concrete model type through TypeCatalog. If no type is registered, it
        /// throws instead of returning null.
        /// </summary>
        private IDmsReportListModel CreateReportListModel()
        {
            IDmsReportListModel result;
            
            // get it from TypeCatalog since it is an IService added on services-root-level
            Type type = TypeCatalog.GetRegisteredType(typeof(IDmsReportListModel));

            if (type!=null)
            {
                result = Items.AddNew(type) as IDmsReportListModel;
            }
            else
            {
                throw new DmsAppComponentsWorkflowException(
                    "cannot get type for IDmsReportListModel");
            }
            return result;
        }

        // custom method similar to Dispose...
        private void ResetState()
        {
            // The model is removed only if the handler was ever fetched and still holds a model. A
            // failed removal is recorded and swallowed (system exceptions excepted), so the
            // handler reset below still runs.
            if (_reportListStateHandler != null && _reportListStateHandler.ReportListModel != null)
            {
                try
                {
                    Items.Remove(_reportListStateHandler.ReportListModel);
                }
                catch (Exception e)
                {
                    if (DmsExceptionHelper.IsSystemException(e)) throw;

                    // simply ignore it...
                    DmsRecorder.RecordError(
                        Reasons.ApplicationFailed,
                        ReportDialogModule.ListResetState,
                        TraceCategory.Microparts,
                        e);
                }
            }
            // After Reset the reference is dropped, so any later property read fetches the handler
            // again.
            if (_reportListStateHandler != null)
            {
                _reportListStateHandler.Reset();
                _reportListStateHandler = null;
            }
        }
        #endregion
    }
}
