/*
 * Runs multi-indexing as a task that hands the field list to the backend service and reports the
 * outcome through an observer. ExecuteMultiIndexing first replaces the progress handler and the
 * cancellation source (a run still going on shares its source with the next). It then builds the
 * task with three continuations (completed, cancelled, faulted) bound to the caller's
 * synchronization context, and starts it either on the thread pool
 * or synchronously, as the RunInBackground setting says. Progress values from the backend are
 * written into the observer's UIWorkItem state. CancelMultiIndexing cancels the source of the
 * latest run, and IsMultiIndexingRunning inspects that run's task status. The observer and work
 * item are read only when a continuation or progress event fires, so without an observer the run
 * still happens but nothing is reported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.MicroKernel;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.WorkItemModel;

using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.Interfaces.Recorder;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart {
    /// <summary>
    ///     Dieser Service führt die Mehrfachindexierung durch.
    /// </summary>
    [Torderel.Framework.PlugInModel.Service(typeof(IDmsMultiIndexProcessingService))]
    public sealed class DmsMultiIndexProcessingService : DmsBaseMicropartService, IDmsMultiIndexProcessingService {

        #region Public

        IDmsMultiIndexObserver _multiIndexObserver;
        /// <summary>
        ///     Setzt den Observer.
        /// </summary>
        public IDmsMultiIndexObserver MultiIndexObserver {
            get {
                return _multiIndexObserver;
            }
            set {
                _multiIndexObserver = value;
                // Only a non-null observer updates MultiIndexWorkItem, and it becomes the observer
                // cast to UIWorkItem: an observer that is not a UIWorkItem gives null, so no
                // progress is stored, while assigning null keeps the earlier work item.
                if (_multiIndexObserver != null) {
                    MultiIndexWorkItem = _multiIndexObserver as UIWorkItem;
                }
            }
        }

        /// <summary>
        ///     Führt die optimierte Mehrfachindexierung durch.
        /// </summary>
        /// <param name="fieldList">
        ///     Die Tabellenfelder, die indexiert werden sollen.
        /// </param>
        public void ExecuteMultiIndexing(IReadOnlyCollection<MultiIndexValueField> fieldList) {
            // An empty list is not rejected and is passed on to the backend as is.
            if (fieldList == null) {
                throw new ArgumentNullException("fieldList", "NO fieldList given!");
            }

            // The scope covers preparation and task start only; with background processing it
            // closes while indexing is still going on.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Shared.Interfaces.Recorder.Implementation.Reasons.Timer, MultiIndexDialogModule.BusinessExecuteMultiIndexing, fieldList.Count.ToString(CultureInfo.CurrentCulture), "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this)) {
                try {
                    // The progress handler and cancellation source must be replaced before the
                    // task is built, because the task captures the new token and reads
                    // ProgressHandler when it runs.
                    this.PrepareProgressHandler();
                    scope.RecordInformation("progress ok");
                    CancellationToken cancellationToken = this.PrepareCancellationToken();
                    scope.RecordInformation("cancellation ok");
                    this.ExecuteMultiIndexing(fieldList, cancellationToken);
                } catch (Exception e) {
                    // Exceptions thrown by the backend are captured in the task, whether it is
                    // started or run synchronously, and reach the observer through OnError; this
                    // block handles failures during preparation and task start.
                    if (DmsExceptionHelper.IsSystemException(e)) {
                        throw;
                    }
                    DmsRecorder.RecordError(Shared.Interfaces.Recorder.Implementation.Reasons.Method, MultiIndexDialogModule.BusinessExecuteMultiIndexing, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", e);
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(e)) {
                        throw;
                    }
                    throw new DmsAppComponentsBusinessException("ERROR: in ExecuteMultiIndexing", e);
                }
            }
        }

        /// <summary>
        ///     Bricht die Mehrfachindexierung ab.
        /// </summary>
        public void CancelMultiIndexing() {
            // Before any run there is no source and the call does nothing; cancelling only signals
            // the token given to the task and the backend.
            if (CancellationHandler != null) {
                CancellationHandler.Cancel();
            }
        }

        /// <summary>
        ///     Prüft, ob die Mehrfachindexierung noch im Gange ist.
        /// </summary>
        public bool IsMultiIndexingRunning() {
            bool result = false;
            if (MultiIndexingTask != null) {
                // Created counts as running because the task exists from SetUpExecutionEnvironment
                // until it is started; no run yet, or a finished, cancelled or faulted task, gives
                // false.
                result = MultiIndexingTask.Status == TaskStatus.Created ||
                         MultiIndexingTask.Status == TaskStatus.WaitingToRun ||
                         MultiIndexingTask.Status == TaskStatus.Running;
            }
            return result;
        }
        #endregion Public

        #region private
        /// <summary>
        ///     Die aktuelle MutliIndexWorkItem.
        /// </summary>
        private UIWorkItem MultiIndexWorkItem {
            get;
            set;
        }

        /// <summary>
        ///     Der Handler für den Fortschritt.
        /// </summary>
        private IProgress<int> ProgressHandler {
            // Replaced on every run; the task reads it when its delegate starts, not when it is
            // built.
            get;
            set;
        }

        /// <summary>
        ///     Bricht die Khmulti-indexierung ab.
        /// </summary>
        private CancellationTokenSource CancellationHandler {
            // Source for the latest run; it is disposed and replaced when the next run starts,
            // unless that run is still going on and shares it.
            get;
            set;
        }

        /// <summary>
        ///     Die Mehrfachindexierung
        /// </summary>
        private Task<IReadOnlyCollection<MultiIndexResultDocument>> MultiIndexingTask {
            // Task of the latest run; each call to ExecuteMultiIndexing replaces it, and
            // IsMultiIndexingRunning reads its status.
            get;
            set;
        }

        private IDmsMultiIndexBackendService _backendService;
        /// <summary>
        ///     Der aktuelle backend-Service für die MultiIndexierung.
        /// </summary>
        private IDmsMultiIndexBackendService BackendService {
            get {
                if (_backendService == null) {
                    // Resolved from the work item's services on first access and reused for every
                    // later run.
                    _backendService = this.WorkItem.Services.Get<IDmsMultiIndexBackendService>();
                }

                return _backendService;
            }
        }

        /// <summary>
        ///     Die Parameter für die Ausführung.
        /// </summary>
        private DmsMultiIndexProcessingSetupData ProcessingSetupData {
            get {
                // Configuration is read only until a setup is found; if the context or setup is
                // missing, _setupData stays null and the read is repeated on the next access.
                if (_setupData == null) {
                    DmsMultiIndexProcessingSetup setup = this.GetProcessingServiceSetup();
                    if (setup != null) {
                        // Setup never returns null, because it falls back to the default with
                        // background processing on.
                        _setupData = setup.Setup;
                    }
                }
                return _setupData;
            }
        }


        /// <summary>
        ///     Bereitet den ProgressHandler vor.
        /// </summary>
        private void PrepareProgressHandler() {
            this.ResetProgressHandler();
            this.CreateProgressHandler();
        }

        /// <summary>
        ///     Setzt den ProgressHandler zurück.
        /// </summary>
        private void ResetProgressHandler() {
            // Only a Progress<int> carries the event subscription, hence the cast; unsubscribing
            // means reports from an earlier run's handler no longer reach
            // OnMultiIndexingProgressChanged.
            Progress<int> handler = ProgressHandler as Progress<int>;
            if (handler != null) {
                handler.ProgressChanged -= this.OnMultiIndexingProgressChanged;
            }
            this.ProgressHandler = null;
        }

        /// <summary>
        ///     Erstellt den Handler des Fortschritts.
        /// </summary>
        private void CreateProgressHandler() {
            // Progress<T> captures the SynchronizationContext that is current at construction and
            // raises ProgressChanged there, so progress arrives on the context of the thread that
            // called ExecuteMultiIndexing.
            Progress<int> handler = new Progress<int>();
            handler.ProgressChanged += this.OnMultiIndexingProgressChanged;
            this.ProgressHandler = handler;
        }

        /// <summary>
        ///     Bereitet den Cancellation-Handler vor.
        /// </summary>
        private CancellationToken PrepareCancellationToken() {
            this.ResetCancellationHandler();
            this.CreateCancellationHandler();

            // The token of the fresh source is captured by the task constructor and passed on to
            // the backend.
            return this.CancellationHandler.Token;
        }

        /// <summary>
        ///     Setzt den Cancellation-Handler zurück.
        /// </summary>
        private void ResetCancellationHandler() {
            if (this.CancellationHandler != null) {
                // The previous run's source is disposed before a new one is made. A run still going
                // on keeps its source undisposed, and the next run shares it unless it was cancelled,
                // so cancelling stops both runs.
                if (this.IsMultiIndexingRunning()) {
                    if (!this.CancellationHandler.IsCancellationRequested) {
                        return;
                    }
                } else {
                    this.CancellationHandler.Dispose();
                }
                this.CancellationHandler = null;
            }
        }

        /// <summary>
        ///     Erstellt den Cancellation-Handler.
        /// </summary>
        private void CreateCancellationHandler() {
            if (this.CancellationHandler == null) {
                this.CancellationHandler = new CancellationTokenSource();
            }
        }

        /// <summary>
        ///     Führt die Mehrfach-Indexierung aus.
        /// </summary>
        /// <param name="fieldList">
        ///     Die Tabellenfelder, die indexiert werden sollen.
        /// </param>
        /// <param name="cancellationToken">
        ///     Der Cancellation-Token.
        /// </param>
        private void ExecuteMultiIndexing(IReadOnlyCollection<MultiIndexValueField> fieldList, CancellationToken cancellationToken) {
            if (fieldList == null) {
                throw new ArgumentNullException("fieldList", "NO fieldList given!");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Shared.Interfaces.Recorder.Implementation.Reasons.Timer, MultiIndexDialogModule.BusinessExecuteMultiIndexing, "private execute ({0})", "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this, fieldList.Count)) {
                // The task and its continuations are fully built before it starts, so no outcome
                // can be missed.
                this.SetUpExecutionEnvironment(fieldList, cancellationToken);
                this.ExecuteTheMultiIndexing();
                // With background processing this is reached while indexing is still going on;
                // with synchronous processing the task has already finished, though its
                // continuations are posted to the synchronization context and may run later.
                scope.RecordInformation("multi-index-processing started!");
            }
        }

        /// <summary>
        ///     Bereitet die Ausführungsumgebung der Mehrfach-Indexierung vor.
        /// </summary>
        /// <param name="fieldList">
        ///     Die Tabellenfelder, die indexiert werden sollen.
        /// </param>
        /// <param name="cancellationToken">
        ///     Der Cancellation-Token.
        /// </param>
        private void SetUpExecutionEnvironment(IReadOnlyCollection<MultiIndexValueField> fieldList, CancellationToken cancellationToken) {
            if (fieldList == null) {
                throw new ArgumentNullException("fieldList", "NO fieldList given!");
            }

            // The field list travels as the task's state object. Passing the token to the
            // constructor means the task ends as cancelled without running if the token fires
            // before it starts.
            MultiIndexingTask = new Task<IReadOnlyCollection<MultiIndexResultDocument>>((object state) => {
                IReadOnlyCollection<MultiIndexValueField> innerFieldList = state as IReadOnlyCollection<MultiIndexValueField>;
                if (innerFieldList == null) {
                    throw new ArgumentException("innerFieldList is <null>!");
                }
                // ProgressHandler is read here, when the delegate runs, so it is whichever handler
                // is current at that moment.
                return this.BackendService.ExecuteMultiIndexing(innerFieldList, ProgressHandler, cancellationToken);
            }, fieldList, cancellationToken);

            // Each continuation runs for one outcome only and is posted to the synchronization
            // context that is current now, i.e. the caller's. CancellationToken.None keeps the
            // continuations from being cancelled along with the run.
            MultiIndexingTask.ContinueWith(multiIndexingTask => {
                // Result does not block, because this continuation runs only after the task has
                // completed successfully.
                IReadOnlyCollection<MultiIndexResultDocument> multiIndexResultList = multiIndexingTask.Result;
                if (this.MultiIndexObserver != null) {
                    this.MultiIndexObserver.OnRanToCompletion(multiIndexResultList);
                }
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());

            // Runs when the token fired before the task started, or when the delegate ended with
            // an OperationCanceledException carrying this token.
            MultiIndexingTask.ContinueWith(multiIndexingTask => {
                if (this.MultiIndexObserver != null) {
                    this.MultiIndexObserver.OnCancelled();
                }
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnCanceled, TaskScheduler.FromCurrentSynchronizationContext());

            // Exception is the AggregateException wrapping whatever the delegate threw, including
            // the ArgumentException for a missing field list.
            MultiIndexingTask.ContinueWith(multiIndexingTask => {
                if (this.MultiIndexObserver != null) {
                    this.MultiIndexObserver.OnError(multiIndexingTask.Exception);
                }
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        ///     Führt die Mehrfach-Indexierung aus.
        /// </summary>
        private void ExecuteTheMultiIndexing() {
            bool useBackgroundProcessing;
            // Without a readable setup, background processing is the default; e.g. a configuration
            // with Background set to false leads to RunSynchronously, so the task runs on the
            // calling thread.
            if (ProcessingSetupData != null) {
                useBackgroundProcessing = ProcessingSetupData.RunInBackground;
            } else {
                useBackgroundProcessing = true;
            }

            // SetUpExecutionEnvironment has just assigned the task, so it is normally set here.
            if (this.MultiIndexingTask != null) {
                if (useBackgroundProcessing) {
                    this.MultiIndexingTask.Start();
                } else {
                    this.MultiIndexingTask.RunSynchronously();
                }
            }
        }

        /// <summary>
        ///     Holt das Setup des Ausführenden Micropart-Services.
        /// </summary>
        private DmsMultiIndexProcessingSetup GetProcessingServiceSetup() {
            DmsMultiIndexProcessingSetup result = null;

            // The processing setup comes from the multi-index dialog plug-in's configuration
            // context, not from a partner's.
            IConfigurationContext context = this.ConfigurationManager.GetConfigurationContext("Torderel.PeldeRel.AppComponents.MultiIndexDialog.PlugIn");
            DmsMultiIndexProcessingSetup setup;

            // The && short-circuits, so TryRead is skipped when no context exists; either failure
            // returns null.
            if (context != null && this.ConfigurationManager.TryRead<DmsMultiIndexProcessingSetup>(out setup, context)) {
                result = setup;
            }
            return result;
        }

        /// <summary>
        /// Cache behind ProcessingSetupData, null until a setup has been read.
        /// </summary>
        private DmsMultiIndexProcessingSetupData _setupData;


        #region event handler
        /// <summary>
        ///     Reagiert auf Änderung des Fortschritts.
        /// </summary>
        /// <param name="sender">Der Sender.</param>
        /// <param name="e">Das Event.</param>
        private void OnMultiIndexingProgressChanged(object sender, int e) {
            // Progress is stored only when a work item exists, and each report overwrites the
            // previous value under the same key, so readers see only the latest value.
            if (this.MultiIndexWorkItem != null) {
                this.MultiIndexWorkItem.State["Microparts.ProgressChanged"] = e;
            }
        }
        #endregion event handler

        #endregion private
    }
}
