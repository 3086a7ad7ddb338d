/*
 * Shows the multi-index dialog for a request: a prerequisites work item first queries the document
 * list, and only if that returns true does the dialog work item show the dialog. Both work items
 * are created and started lazily through private properties and cached in fields, then terminated
 * and cleared by ResetCurrentRun. Errors are recorded, and system and business exceptions are
 * rethrown unchanged. Any other exception is wrapped in a business exception.
 */
using System;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog;

using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
    [Service(typeof(IDmsMultiIndexDialogService))]
    public sealed class DmsMultiIndexDialogService : DmsBaseMicropartService, IDmsMultiIndexDialogService
    {
        #region private data members

        private const string TraceCategory = "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts";

        /// <summary>
        /// Null until first read through PrerequisitesWorkItem; ResetCurrentRun sets it back to
        /// null, so the next call gets a fresh instance.
        /// </summary>
        private IDmsMultiIndexPrerequisitesWorkItem _prerequisitesWorkItem;
        private IDmsMultiIndexDialogWorkItem        _dialogWorkItem;

        #endregion  private data members

        #region implementing IDmsMultiIndexDialogService

        public bool ShowMultiIndexMask(MultiIndexRequestData requestData)
        {
            if (requestData == null)
                throw new ArgumentNullException("requestData", "NO request-data given!");

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Method, MultiIndexDialogModule.ServiceShowMultiIndexMask, null, TraceCategory, this))
            {
                // Stays false when the document query fails, so the dialog is skipped and false is
                // returned.
                bool result = false;

                try
                {
                    result = PrerequisitesWorkItem.QueryDocumentList(requestData);
                    if (result)
                        DialogWorkItem.ShowMultiIndexDialog(requestData);
                } // try
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(MultiIndexDialogModule.ServiceShowMultiIndexMask, ex);

                    // Business exceptions are recorded, then rethrown as they are, so they are not
                    // wrapped twice.
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
                        throw;

                    throw new DmsAppComponentsBusinessException("error in ShowMultiIndexMask", ex);
                } // catch (Exception)
                finally
                {
                    // Reached after the dialog returns, right away when the query returned
                    // false, or when an exception leaves the try.
                    ResetCurrentRun();
                }

                // Reached only without an exception.
                scope.SetScopeReturnValue(result);
                return result;
            } // using
        }

        #endregion implementing IDmsMultiIndexDialogService

        #region private properties

        private IDmsMultiIndexPrerequisitesWorkItem PrerequisitesWorkItem
        {
            get
            {
                if (_prerequisitesWorkItem == null)
                {
                    // Fetched for the service's WorkItem and run before first use; later reads
                    // return the same started instance until reset.
                    _prerequisitesWorkItem = WorkItemManager.GetWorkItem<IDmsMultiIndexPrerequisitesWorkItem>(WorkItem);
                    _prerequisitesWorkItem.AsWorkItem().Run();
                }

                return _prerequisitesWorkItem; 
            }
        }

        private IDmsMultiIndexDialogWorkItem DialogWorkItem
        {
            get
            {
                if (_dialogWorkItem == null)
                {
                    // Created only after a successful query, so on a false result this field stays
                    // null.
                    _dialogWorkItem = WorkItemManager.GetWorkItem<IDmsMultiIndexDialogWorkItem>(WorkItem);
                    _dialogWorkItem.AsWorkItem().Run();
                }

                return _dialogWorkItem;
            }
        }

        #endregion private properties

        private void ResetCurrentRun()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Resource, MultiIndexDialogModule.ServiceResetCurrentRun, null, TraceCategory, this))
            {
                try
                {
                    try
                    {
                        // The null checks skip work items never created in this run, such as the
                        // dialog work item when the query returned false.
                        if (_prerequisitesWorkItem != null)
                            _prerequisitesWorkItem.AsWorkItem().Terminate();

                        if ( _dialogWorkItem != null )
                            _dialogWorkItem.AsWorkItem().Terminate();
                    } // try
                    catch (Exception ex)
                    {
                        // Termination errors other than system exceptions are recorded but not
                        // rethrown, so they do not change the result of ShowMultiIndexMask.
                        if (DmsExceptionHelper.IsSystemException(ex))
                            throw;

                        DmsRecorder.RecordError(MultiIndexDialogModule.ServiceResetCurrentRun, ex);
                    }
                }
                finally
                {
                    // Cleared in finally, so the fields are reset even when termination throws a
                    // system exception.
                    _prerequisitesWorkItem = null;
                    _dialogWorkItem = null;
                }
            }
        }
    }
}
