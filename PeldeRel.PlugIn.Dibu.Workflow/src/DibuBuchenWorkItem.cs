/*
 * The class ties a booking screen to the document list in DocumentManagement. It builds the
 * overview and detail smart parts on first access and turns navigation requests into list
 * selection moves or page events. It also passes the list's selection and double-click events on
 * as its own events and marks booked receipts in the list. OnInitialized registers the instance as
 * IDibuBuchenDms, and OnRunStarted validates ContextData and subscribes to the list. OnTerminating
 * undoes the subscriptions and the registration and removes the smart parts it created. The shared
 * State entry "PeldeRel.Dibu.ViewerData" tracks the current document and is rewritten only
 * when the selected id changes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using PeldeRel.PlugIn.Dibu.Documents.Interface;
using Torderel.Framework.Diagnostics;
using PeldeRel.PlugIn.Dibu.Workflow.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.Collections;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.WorkItemModel.FlowModel;
using Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface;

namespace PeldeRel.PlugIn.Dibu.Workflow
{
    [WorkItem("Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface.Buchen.DDMS")]
    public sealed class DibuBuchenWorkItem : DibuWorkItem, IDibuBuchenDms, IDibuBuchen
    {
        #region Fields

        /// <summary>
        /// Key returned by RegisterDependency in OnInitialized, kept so OnTerminating can remove
        /// exactly that registration; it stays null when OnInitialized has not run, and then
        /// nothing is unregistered.
        /// </summary>
        private DependencyResolutionLocatorKey dependencyResolutionLocatorKey;

        /// <summary>
        /// Wrapped in Lazy so the service lookup runs at the first access to Value, when a smart
        /// part is created or removed, rather than in the constructor.
        /// </summary>
        private readonly Lazy<ISmartPartManager> smartPartManager;

        /// <summary>
        /// Cached overview part; it is null until BelegUebersicht is first read, and OnTerminating
        /// removes it only if it was created.
        /// </summary>
        private ISmartPart runningSmartPartUebersicht;

        /// <summary>
        /// Cached detail part, filled by the first read of BelegDetail and removed in OnTerminating
        /// under the same rule as the overview part.
        /// </summary>
        private ISmartPart runningSmartPartDetail;

        /// <summary>
        /// Backing field for BelegstapelBuchen; it starts as false.
        /// </summary>
        private bool belegstapelBuchen;

        #endregion
        #region Constructor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public DibuBuchenWorkItem()
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.Constructor))
            {
                // The lambda captures this and reads Services only when the Lazy value is first
                // requested.
                this.smartPartManager = new Lazy<ISmartPartManager>(() => this.Services.Get<ISmartPartManager>(true));
            }
        }
        #endregion

        #region Events
        /// <inheritdoc />
		public event EventHandler DocumentDoubleClicked;

        /// <inheritdoc />
        public event EventHandler<DtausUebernehmenEventArgs> DtausUebernehmen = (sender, e) => { };

        /// <inheritdoc />
        public event EventHandler AlsGebuchtMarkierenClicked;

        /// <inheritdoc />
        public event EventHandler MitBuchungVerbindenClicked;

		/// <inheritdoc />
        public event EventHandler<SelectedDocumentChangedEventArgs> SelectedDocumentChanged;

		/// <inheritdoc />
        public event EventHandler BelegstapelBuchenChanged;

		/// <inheritdoc />
        public event EventHandler PreviousPageRequested;

		/// <inheritdoc />
        public event EventHandler NextPageRequested;
		#endregion

        #region Properties

        /// <inheritdoc />
        public StapelData StapelData { get; set; }

        /// <inheritdoc />
        public ISmartPart BelegUebersicht
        {
            get
            {
                // The part is created on the first read and reused afterwards; if creation returns
                // null, the next read tries again.
                this.runningSmartPartUebersicht = this.runningSmartPartUebersicht ?? this.CreateSmartPartUebersicht();
                return this.runningSmartPartUebersicht;
            }
        }

        /// <inheritdoc />
        public ISmartPart BelegDetail
        {
            get
            {
                // Same create-once pattern as BelegUebersicht, using the detail part name.
                this.runningSmartPartDetail = this.runningSmartPartDetail ?? this.CreateSmartPartDetail();
                return this.runningSmartPartDetail;
            }
        }

        /// <inheritdoc />
        public void SetGebuchtKennzeichen(ReadOnlyCollection<BelegDatePair> belegDatePair)
        {
            // The count is read for the log before anything is marked, so a null collection fails
            // here with nothing marked. Only each pair's DocId is passed on, and an empty
            // collection passes an empty sequence.
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.SetGebuchtKennzeichen, "{0}", belegDatePair.Count))
            {
                // Select is deferred, so the ids are produced when MarkDocuments enumerates them.
                var ids = belegDatePair.Select(x => x.DocId);
                this.DocumentManagement.MarkDocuments(ids);
            }
        }

        /// <inheritdoc />
        public bool BelegstapelBuchen
        {
            get { return this.belegstapelBuchen; }
            set
            {
                // The change event fires only on a real change; setting the current value again
                // neither logs nor raises anything.
                if (value != this.belegstapelBuchen)
                {
                    DmsRecorder.RecordInformation(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.BelegstapelBuchen, "changed -> {0}", value);
                    this.belegstapelBuchen = value;
                    this.RaiseBelegstapelBuchenChanged();
                }
            }
        }

        /// <inheritdoc />
        public ContextData ContextData { get; set; }
        #endregion
        #region Event raising
        /// <inheritdoc />
        public void Navigate(NavigationType navType)
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.Navigate, "{0}", navType))
            {
                // Backward and Forward move the selection inside the document list, and any
                // resulting SelectionChanged comes back through DocumentListOnSelectionChanged.
                // DocumentBackward and DocumentForward only raise the page events, and any other
                // value does nothing.
                switch (navType)
                {
                    case NavigationType.Backward:
                        this.DocumentManagement.SelectPrevious();
                        break;

                    case NavigationType.Forward:
                        this.DocumentManagement.SelectNext();
                        break;

                    case NavigationType.DocumentBackward:
                        this.RaisePreviousPageRequested();
                        break;

                    case NavigationType.DocumentForward:
                        this.RaiseNextPageRequested();
                        break;
                }
            }
        }

        /// <inheritdoc />
        public void RaiseDocumentDoubleClicked()
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.RaiseDocumentDoubleClicked))
            {
                // With no subscriber the null-conditional call makes this a no-op; listeners
                // always get this work item as sender.
                this.DocumentDoubleClicked?.Invoke(this, new EventArgs());
            }
        }

        /// <inheritdoc />
        public void RaiseBelegstapelBuchenChanged()
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.RaiseBelegstapelBuchenChanged))
            {
                this.BelegstapelBuchenChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <inheritdoc />
        public void RaiseMitBuchungVerbindenClicked()
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.RaiseMitBuchungVerbindenClicked))
            {
                this.MitBuchungVerbindenClicked?.Invoke(this, new EventArgs());
            }
        }

        /// <inheritdoc />
        public void RaiseAlsGebuchtMarkierenClicked()
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.RaiseAlsGebuchtMarkierenClicked))
            {
                this.AlsGebuchtMarkierenClicked?.Invoke(this, new EventArgs());
            }
        }

        /// <inheritdoc />
        public void RaiseSelectedDocumentChanged(IDocumentData data)
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.RaiseSelectedDocumentChanged, "{0}", data))
            {
                // The data may be null when the list reports a selection without index data.
                this.SelectedDocumentChanged?.Invoke(this, new SelectedDocumentChangedEventArgs(data));
            }
        }
        #endregion

        #region WorkItem methods
        /// <inheritdoc />
        protected override void OnInitialized()
        {
            base.OnInitialized();

            // Registration follows base.OnInitialized, so any resolution of IDibuBuchenDms through
            // Items returns this instance from then on.
            this.dependencyResolutionLocatorKey = this.Items.RegisterDependency(typeof(IDibuBuchenDms), null, this);
        }

        /// <inheritdoc />
		protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.OnRunStarted))
            {
                try
                {
                    // The validation below runs inside the try, so the InvalidOperationException
                    // it throws is caught by the general catch. It is logged, shown to the user
                    // and ends in Terminate, not rethrown.
                    base.OnRunStarted();

                    if (this.ContextData is null)
                    {
                        throw new InvalidOperationException("Kontextinformationen nicht vorhanden");
                    }

                    // Zero and negative numbers are rejected; for example, 0 produces the message
                    // "Ungültiger Ordnungsbegriff: 0".
                    if (this.ContextData.ZmsdNumber <= 0)
                    {
                        throw new InvalidOperationException($"Ungültiger Ordnungsbegriff: {ContextData.ZmsdNumber}");
                    }

                    // Handlers are attached only when DocumentManagement exists; OnTerminating
                    // detaches them under the same condition.
                    if (this.DocumentManagement != null)
                    {
                        this.DocumentManagement.SelectionChanged += this.DocumentListOnSelectionChanged;
                        this.DocumentManagement.DoubleClicked += this.DocumentListOnDoubleClicked;
                    }
                }
                catch (PlugInException ex)
                {
                    // PlugInException is logged and rethrown unchanged, with no message shown and
                    // no termination here.
                    DmsRecorder.RecordError(DibuBuchenWorkItemOpCodes.OnRunStarted, ex);
                    throw;
                }
                catch (DibuException ex)
                {
                    // DibuException shows its own message and then terminates the work item
                    // instead of propagating.
                    DmsRecorder.RecordError(DibuBuchenWorkItemOpCodes.OnRunStarted, ex);
                    ex.ShowMessage(this);
                    this.Terminate();
                }
                catch (Exception ex)
                {
                    // Any other failure, including the context checks above, is shown through
                    // MessageService and then terminates the work item.
                    DmsRecorder.RecordError(DibuBuchenWorkItemOpCodes.OnRunStarted, ex);
                    this.MessageService.ShowException(this, ex);
                    this.Terminate();
                }
            }
        }

        /// <inheritdoc />
        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.OnActivated))
            {
                try
                {
                    // After the base activation the document list is activated too, when it is a
                    // WorkItem; failures are only logged and never reach the caller.
                    base.OnActivated();

                    (this.DocumentManagement as WorkItem)?.Activate();
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(DibuBuchenWorkItemOpCodes.OnActivated, ex);
                }
            }
        }

        /// <inheritdoc/>
        protected override void OnTerminating(CancelEventArgs args)
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.OnTerminating))
            {
                base.OnTerminating(args);

                // Detaching here mirrors the subscription in OnRunStarted, so the list no longer
                // calls into this work item.
                if (this.DocumentManagement != null)
                {
                    this.DocumentManagement.SelectionChanged -= this.DocumentListOnSelectionChanged;
                    this.DocumentManagement.DoubleClicked -= this.DocumentListOnDoubleClicked;
                }

                // Unregister dependency
                if (this.dependencyResolutionLocatorKey != null)
                {
                    this.Items.UnregisterDependency(this.dependencyResolutionLocatorKey);
                }

                // die eigenen SmartParts
                if (this.runningSmartPartUebersicht != null)
                {
                    // Value was already resolved when the part was created, so this reuses the
                    // same manager; the owner passed here matches the one used in AddNewSmartPart.
                    this.smartPartManager.Value.RemoveSmartPart(this.runningSmartPartUebersicht, this);
                }

                if (this.runningSmartPartDetail != null)
                {
                    this.smartPartManager.Value.RemoveSmartPart(this.runningSmartPartDetail, this);
                }
            }
        }
        #endregion

        #region Other Methods

        /// <inheritdoc />
        public void ShowList(IWorkspace workspace)
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.ShowList))
            {
                try
                {
                    // The Guard checks throw inside the try, so a missing DocumentManagement or
                    // ContextData ends up recorded in State rather than thrown to the caller.
                    Guard.MemberNotNull(this.DocumentManagement, nameof(this.DocumentManagement));
                    Guard.MemberNotNull(this.ContextData, nameof(this.ContextData));

                    // The list is shown for the ZmsdNumber that OnRunStarted required to be
                    // positive.
                    this.DocumentManagement.ShowList(workspace, this.ContextData.ZmsdNumber);
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(DibuBuchenWorkItemOpCodes.ShowList, ex);
                    this.ReportShowListFailure(ex);
                }
            }
        }

        /// <summary>
        /// Stores the failure in State under "PeldeRel.Dibu.ShowListFailure" so callers can
        /// inspect it after ShowList returns. A later failure overwrites the entry and a success
        /// does not clear it. When the work item is terminated or has no State, it throws
        /// InvalidOperationException, which leaves ShowList because it is raised inside the catch
        /// block.
        /// </summary>
        private void ReportShowListFailure(Exception exception)
        {
            if (this.Status == WorkItemStatus.Terminated)
            {
                throw new InvalidOperationException("WorkItem is terminated");
            }

            if (this.State == null)
            {
                throw new InvalidOperationException("State is null");
            }

            this.State["PeldeRel.Dibu.ShowListFailure"] = exception;
        }

        /// <inheritdoc />
        public void ShowSettingsDialog()
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.ShowSettingsDialog))
            {
                // Always opens the display settings type.
                this.DocumentManagement.ShowSettingsDialog(DibuSettingsType.DisplaySetting);
            }
        }

        /// <summary>
        /// Reached only through Navigate with DocumentForward.
        /// </summary>
        private void RaiseNextPageRequested()
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.RaiseNextPageRequested))
            {
                this.NextPageRequested?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Reached only through Navigate with DocumentBackward.
        /// </summary>
        private void RaisePreviousPageRequested()
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.RaisePreviousPageRequested))
            {
                this.PreviousPageRequested?.Invoke(this, new EventArgs());
            }
        }

        private ISmartPart CreateSmartPartUebersicht()
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.CreateSmartPartUebersicht))
            {
                // The part is registered with this work item as owner, which is the same owner
                // OnTerminating passes to RemoveSmartPart.
                return this.smartPartManager.Value.AddNewSmartPart(null, "PeldeRel.Dibu.BelegUebersicht", this);
            }
        }

        /// <summary>
        /// Subscribed in OnRunStarted; it forwards the event so DocumentDoubleClicked subscribers
        /// see this work item as sender rather than the list.
        /// </summary>
        private void DocumentListOnDoubleClicked(object sender, EventArgs eventArgs)
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.DocumentListOnDoubleClicked, "{0}", eventArgs))
            {
                this.RaiseDocumentDoubleClicked();
            }
        }

        private void DocumentListOnSelectionChanged(object sender, DibuSelectionChangedEventArgs eventArgs)
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.DocumentListOnSelectionChanged, "{0}", eventArgs))
            {
                // Rejects null arguments before Data is read; Data itself may be null and is
                // passed on as it is.
                Guard.ArgumentNotNull(eventArgs, nameof(eventArgs));
                var indexData = eventArgs.Data;
                this.UpdateSelectedDocument(indexData);
            }
        }

        /// <summary>
        /// Compares the selected id with the id of the viewer data in State. For example, if the
        /// viewer shows id 7 and id 7 is selected, the method returns without an event; if id 8 is
        /// selected, State is replaced and SelectedDocumentChanged fires. When both ids are null,
        /// they count as equal and nothing happens.
        /// </summary>
        private void UpdateSelectedDocument(DibuIndexData selectedIndexData)
        {
            var viewerData = this.State["PeldeRel.Dibu.ViewerData"] as IDibuViewerData;
            var currentViewerDataId = viewerData?.Id;
            var selectedId = selectedIndexData?.Id;

            if (selectedId == currentViewerDataId)
            {
                // Already viewing the correct document
                return;
            }

            // State is updated before the event is raised, so handlers that read State already see
            // the new viewer data.
            this.State["PeldeRel.Dibu.ViewerData"] = IndexDataConverter.ConvertToViewerData(selectedIndexData);
            var documentData = IndexDataConverter.ConvertToDocumentData(selectedIndexData);
            this.RaiseSelectedDocumentChanged(documentData);
        }

        private ISmartPart CreateSmartPartDetail()
        {
            using (DmsRecorder.RecordScope(Reasons.DibuFunctional, DibuBuchenWorkItemOpCodes.CreateSmartPartDetail))
            {
                // Same creation pattern as the overview part, using the detail part name and this
                // work item as owner.
                return this.smartPartManager.Value.AddNewSmartPart(null, "PeldeRel.Dibu.BelegDetail", this);
            }
        }
        #endregion
    }
}
