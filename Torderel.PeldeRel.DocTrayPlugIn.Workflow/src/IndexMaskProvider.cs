/*
 * Drives the document tray's index mask. It builds the mask presentation and its view, highlights
 * areas the analyser recognised in the viewer, decides which data-quality messages are visible,
 * and files the selected documents in the archive. Archiving starts at the explicit Archive entry
 * and passes through ArchiveDocuments, which restores each document's index data into the one
 * shared presentation before calling DoValidationAndArchiveDocument. The ArchiveDocumentToDms
 * override picks one of three property builders by the selected index data type, checks the staff
 * entries and empty values, adds the document, and may then create a follow-up task. Every builder
 * and handler reads the indexMaskPresentation created in ShowIndexMask, so ShowIndexMask must run
 * before any archiving, highlighting or message filtering.
 */
using PeldeRel.Dokumentekorb.Common;
using PeldeRel.Dokumentekorb.Public;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent;
using Torderel.PeldeRel.DocTrayPlugIn.ObslDataGridView;
using Torderel.PeldeRel.DocTrayPlugIn.StatusLabelOc;
using Torderel.PeldeRel.DocTrayPlugIn.TablePanel;
using Torderel.PeldeRel.DocTrayPlugIn.Phantasy;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.IndexMask;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.EventModel;
using Torderel.Framework.Extenders;
using Torderel.Framework.Interop.WinApi.WindowsMgt;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.Validation;
using Torderel.Framework.WorkItemModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    /// <summary>
    /// Index mask provider registered as a work item for IIndexMaskProvider. It keeps the mask
    /// presentation, its view and lazily fetched services, and overrides the base provider's
    /// archiving hooks. The cached client and the task flag hold per-call state, and
    /// ArchiveDocuments resets both in its finally block, so one archive call does not carry them
    /// into the next.
    /// </summary>
    [WorkItem(typeof(IIndexMaskProvider))]
    public class IndexMaskProvider : ProviderBase, ISingleSelectIndexMaskProvider, IIndexMaskProvider
    {
        #region WorkItem specific Members

        /// <summary>
        /// View created for the presentation in ShowIndexMask. After a successful archive, its
        /// platform object is searched for the first bound input control.
        /// </summary>
        protected ISmartPart indexMaskSmartPart;
        /// <summary>
        /// The single presentation shared by all handlers and builders. It stays null until
        /// ShowIndexMask runs, so every path except ClearFields assumes the mask has been shown. In
        /// record mode, ArchiveDocuments overwrites its values with each document's index data
        /// before that document's properties are built.
        /// </summary>
        protected IndexMaskPresentation indexMaskPresentation;
        /// <summary>
        /// Injected through the constructor. In this class it is used in OnRunStarted to update the
        /// presentations from the default resource key.
        /// </summary>
        protected readonly IPresentationManager presentationManager;

        [EventPublication("topic://IActionManager/RemoveActionContext")]
        public event EventHandler<Framework.ActionModel.ActionContextEventArgs> RemoveActionContext;

        #endregion

        #region Data Member

        /// <summary>
        /// Backing field for DmsDataAccess, filled on first read.
        /// </summary>
        private IDmsDataAccess _dmsDataAccess;
        /// <summary>
        /// Client resolved by DmsClient for record archiving. The finally block in ArchiveDocuments
        /// sets it back to null, so the next call resolves the client again.
        /// </summary>
        private IClient _dmsClient;
        /// <summary>
        /// Backing field for RulesEngine. It is filled on first read, which happens in
        /// ShowIndexMask.
        /// </summary>
        private IRulesEngine rulesEngine;
        /// <summary>
        /// Gates task creation in ArchiveDocumentToDms. Record archiving sets it to false when more
        /// than one document survives filtering, and ArchiveDocuments' finally restores true.
        /// Example: three valid record documents give 3 &lt;= 1, which is false, so none of them
        /// creates a task; a single document gives 1 &lt;= 1, so its task may be created.
        /// </summary>
        private bool isTaskCreationAllowedInContext = true;
        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the injected presentation manager. Services and the presentation are fetched
        /// lazily or built later in ShowIndexMask, so nothing else is ready after construction.
        /// </summary>
        [InjectionConstructor]
        public IndexMaskProvider([ServiceDependency] IPresentationManager presentationManager)
        {
            using (Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this, presentationManager))
            {
                this.presentationManager = presentationManager;
            }
        }

        #endregion

        #region Properties

        private IDmsDataAccess DmsDataAccess
        {
            get
            {
                // The null-coalescing assignment fetches the service once; later reads return the
                // cached instance.
                return _dmsDataAccess ?? (_dmsDataAccess = Services.Get<IDmsDataAccess>());
            }
        }

        /// <summary>
        /// Resolves the archive client for the currently selected client number and caches it until
        /// ArchiveDocuments' finally clears it. Once resolved, the value is kept for the rest of
        /// that call. If no client matches the number, or its ID is empty, the getter returns null
        /// and nothing is cached, so the lookup runs again on the next read.
        /// </summary>
        private IClient DmsClient
        {
            get
            {
                if (_dmsClient == null)
                {
                    var client = indexMaskPresentation.Clients.FirstOrDefault(c => c.Number == indexMaskPresentation.SelectedClientNumber);
                    if (client != null)
                    {
                        Guid clientId = client.ID;
                        if (clientId != Guid.Empty)
                        {
                            // Data access is queried only for a matched client with a non-empty
                            // ID. A null answer leaves the cache empty as well.
                            _dmsClient = DmsDataAccess.GetDmsClientInformation(clientId);
                        }
                    }
                }

                return _dmsClient;
            }
            // Assigning null clears the cache. The comparison is by reference, so assigning the
            // cached instance again changes nothing.
            set
            {
                if (_dmsClient != value)
                {
                    _dmsClient = value;
                }
            }
        }

        /// <summary>
        /// Fetches the rules engine once through Services.Get with a true argument and caches it.
        /// ShowIndexMask registers the presentation as a target with it.
        /// </summary>
        protected IRulesEngine RulesEngine
        {
            get
            {
                return rulesEngine ?? (rulesEngine = Services.Get<IRulesEngine>(true));
            }
        }

        #endregion

        #region EventHandling

        /// <summary>
        /// Highlights the viewer areas that the analyser recognised for the mask member named in
        /// e.Data, and runs on the publishing thread. It does nothing when automation is off or no
        /// analyser data exists. Client highlighting always searches with the selected client
        /// number. Topic rule, year and document date highlight only while the mask value still
        /// agrees with what the analyser recognised, so a value the user has changed is not marked.
        /// Member names not listed in the switch have no effect.
        /// </summary>
        [EventSubscription("topics://PeldeRel.Dokumentekorb.Workflow.HighlightingRelevantMemberSelected", ThreadOption = ThreadOption.Publisher)]
        public void OnHighlightingRelevantMemberSelected(object sender, Torderel.Framework.EventModel.DataEventArgs<string> e)
        {
            if (!DocTrayAutomationManager.IsAutomationEnabled || indexMaskPresentation.AnalyzerData == null)
            {
                return;
            }
            // The presentation's current document is checked below for null and for being the lead
            // document of its container.
            var trayDocument = indexMaskPresentation.Document;

            //Beim einzelnen Dokument im Container nichts machen
            if (trayDocument == null || ((trayDocument.Container != null && trayDocument.Container.Documents.Count > 0 && trayDocument.Container.Documents[0] != trayDocument)))
                return;

            // Geometry strings returned by the analyser lookups. A null result means there is
            // nothing to highlight.
            IList<string> geometries;
            switch (e.Data)
            {
                case "IndexMask.Client":
                    // Unlike the other cases, the selected client number is passed as the value to
                    // locate. The marked areas therefore follow the mask's current client, without
                    // comparing it against the recognised one.
                    geometries = PeaManager.GetGeometryInformationByKey(trayDocument, "IndexMask.Client", indexMaskPresentation.AnalyzerData, indexMaskPresentation.SelectedClientNumber.ToString());
                    if (geometries != null)
                        DocTrayViewerManager.HighlightAreas(geometries);
                    break;
                case "IndexMask.TopicRules":
                    // Highlights the recognised topic only when all three tests pass: the mask
                    // shows the analyser's associated id or no rule at all; the analyser holds a
                    // topic value; and the base-type parameter equals "0" or an associated id is
                    // present. Example: with an empty rule selection, a base-type value other than
                    // "0" and no associated id, the last test fails and nothing is marked.
                    if ((indexMaskPresentation.SelectedTopicRule == PeaManager.GetAnalyserCustomParameter("IndexMask.TopicRules", indexMaskPresentation.AnalyzerData, "PeldeRel.Recognition.RecognitionContentKeys.DocumentTypeAssociatedDmsId") || string.IsNullOrWhiteSpace(indexMaskPresentation.SelectedTopicRule))
                    && PeaManager.HasAnalyserValue("IndexMask.TopicRules", indexMaskPresentation.AnalyzerData)
                    && (PeaManager.GetAnalyserCustomParameter("IndexMask.TopicRules", indexMaskPresentation.AnalyzerData, "PeldeRel.Recognition.RecognitionContentKeys.DocumentTypeIsBaseType") == "0"
                    || !string.IsNullOrWhiteSpace(PeaManager.GetAnalyserCustomParameter("IndexMask.TopicRules", indexMaskPresentation.AnalyzerData, "PeldeRel.Recognition.RecognitionContentKeys.DocumentTypeAssociatedDmsId"))))
                    {
                        geometries = PeaManager.GetGeometryInformationByKey(trayDocument, "IndexMask.TopicRules", indexMaskPresentation.AnalyzerData, null);
                        if (geometries != null)
                            DocTrayViewerManager.HighlightAreas(geometries);
                    }
                    break;
                case "IndexMask.YearOfAssessment":
                    // The selected year is turned into text and compared with the recognised
                    // value. A year the user changed no longer matches and suppresses the
                    // highlight.
                    if (indexMaskPresentation.SelectedYearOfAssessment != null &&
                        String.Equals(Convert.ToString(indexMaskPresentation.SelectedYearOfAssessment.Value), PeaManager.GetAnalyserValue("IndexMask.YearOfAssessment", indexMaskPresentation.AnalyzerData)))
                    {
                        geometries = PeaManager.GetGeometryInformationByKey(trayDocument, "IndexMask.YearOfAssessment", indexMaskPresentation.AnalyzerData, null);
                        if (geometries != null)
                            DocTrayViewerManager.HighlightAreas(geometries);
                    }
                    break;
                case "IndexMask.DocumentDate":
                    // The mask date is formatted as a current-culture short date string. The
                    // strings match only when the analyser value has exactly that textual form.
                    if (indexMaskPresentation.DocumentDate != null &&
                    string.Equals(indexMaskPresentation.DocumentDate.Value.ToShortDateString(), PeaManager.GetAnalyserValue("IndexMask.DocumentDate", indexMaskPresentation.AnalyzerData)))
                    {
                        geometries = PeaManager.GetGeometryInformationByKey(trayDocument, "IndexMask.DocumentDate", indexMaskPresentation.AnalyzerData, null);
                        if (geometries != null)
                            DocTrayViewerManager.HighlightAreas(geometries);
                    }
                    break;
            }
        }

        /// <summary>
        /// Mirrors the automation flag into shared state under the same key that ShowIndexMask sets
        /// initially. The state entry therefore follows later changes.
        /// </summary>
        [EventSubscription("topics://PeldeRel.Dokumentekorb.Workflow.AutomationEnablingChanged")]
        public void OnAutomationEnablingChanged(object sender, Torderel.Framework.EventModel.DataEventArgs<bool> e)
        {
            State["PeldeRel.Dokumentekorb.Presentation.StateKey.IsAutomationEnabled"] = e.Data;
        }

        /// <summary>
        /// Load flag bound to the shared IsLoaded state entry. OnRunStarted resets that entry to
        /// false.
        /// </summary>
        [State("PeldeRel.Dokumentenkorb.State.IsLoaded")]
        public bool LoadMode { get; set; }

        [StateChanged("PeldeRel.Dokumentenkorb.State.IsLoaded", ThreadOption = ThreadOption.Publisher)]
        public void OnStateLoadModeChanged(object sender, Torderel.Framework.StateModel.StateChangedEventArgs e)
        {
            using (Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this, sender, e))
            {
                // The cast throws if the state key holds anything other than a boolean.
                LoadMode = (bool)e.NewValue;
            }
        }

        #endregion

        #region Protected Methodes

        /// <summary>
        /// Wraps the base initialisation in tracing and adds nothing else.
        /// </summary>
        protected override void OnInitialized()
        {
            using (Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this))
            {
                base.OnInitialized();
            }
        }

        /// <summary>
        /// The first run event of plugin.
        /// </summary>
        protected override void OnRunStarted()
        {
            using (Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this))
            {
                // Any failure in these steps, including in the base call, is traced and shown to
                // the user instead of propagating. The remaining steps are then skipped.
                try
                {
                    base.OnRunStarted();
                    // Resets the loaded and VgsAvailable flags before the extensions load.
                    // ShowIndexMask later sets VgsAvailable from the presentation's installed
                    // check.
                    State["PeldeRel.Dokumentenkorb.State.IsLoaded"] = false;
                    State["PeldeRel.Dokumentekorb.Presentation.StateKey.VgsAvailable"] = false;
                    // Steps run in this sequence: extension plug-ins under this key, then the
                    // presentation update from the default resources, then activation.
                    LoadIndexMaskExtensionPlugIns("torderel.dmsdoctray.indexmask.extension");
                    presentationManager.UpdatePresentations("Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
                    Activate();
                }
                catch (Exception exception)
                {
                    Tracer.Error(Namespace.TraceCategory, exception, "OnRunStarted()");
                    ExceptionInfo.ShowException("Dokumentenkorb Pro - DokumentekorbWorkItem", exception);
                }
            }
        }

        protected override void OnTerminating(System.ComponentModel.CancelEventArgs args)
        {
            using (Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this, args))
            {
                base.OnTerminating(args);
            }
        }

        /// <summary>
        /// Re-filters the messages whenever the list changes. RefreshMessageFilter detaches this
        /// handler while it raises its own reset.
        /// </summary>
        private void OnMessagesListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            RefreshMessageFilter();
        }

        /// <summary>
        /// For each data-quality message, decides whether it is shown: visible when the
        /// presentation or any active extender confirms it, hidden otherwise. A message whose
        /// HiddenByDefault equals the new confirmation flips its visibility, and that marks the
        /// list for a reset. Before ShowIndexMask has stored a listener, the method does nothing.
        /// </summary>
        private void RefreshMessageFilter()
        {
            if (dataQualityMessageListener == null)
            {
                return;
            }

            var doRefreshMessageList = false;
            bool confirmMessageDisplay;
            IEnumerable<IIndexMaskPresentationExtender> activeIndexMaskPresentationExtenders;
            using (Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this))
            {
                var enumerator = dataQualityMessageListener.Messages.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        var messageObject = enumerator.Current;

                        // The flag starts false for every message, so a confirmation never carries
                        // over from the previous message.
                        confirmMessageDisplay = false;
                        confirmMessageDisplay |= indexMaskPresentation.ConfirmMessageDisplay(messageObject);

                        activeIndexMaskPresentationExtenders = indexMaskPresentation.GetActiveExtenders<IIndexMaskPresentationExtender>();
                        // Confirmation from any active extender is enough. It is OR-ed with the
                        // presentation's own answer, and the extenders are asked again for every
                        // message.
                        confirmMessageDisplay = confirmMessageDisplay | activeIndexMaskPresentationExtenders.Any(extender => extender.ConfirmMessageDisplay(messageObject));

                        // Once set, the refresh flag stays true, so every later message in the
                        // same pass also raises a reset. Example: a hidden message
                        // (HiddenByDefault true) that is now confirmed gives true == true. The
                        // flag is set, and the next line makes the message visible.
                        doRefreshMessageList = doRefreshMessageList || messageObject.HiddenByDefault == confirmMessageDisplay;
                        messageObject.HiddenByDefault = !confirmMessageDisplay;

                        if (doRefreshMessageList)
                        {
                            try
                            {
                                // The handler is detached while the reset is raised, so the
                                // ListChanged event it triggers does not call back into this
                                // method. The finally block reattaches it even if the reset
                                // throws.
                                dataQualityMessageListener.Messages.ListChanged -= new System.ComponentModel.ListChangedEventHandler(this.OnMessagesListChanged);
                                dataQualityMessageListener.Messages.DoRaiseListReset();
                            }
                            finally
                            {
                                dataQualityMessageListener.Messages.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.OnMessagesListChanged);
                            }
                        }
                    }
                }
                finally
                {
                    // The enumerator is disposed even when a confirmation or a reset throws.
                    if (enumerator != null)
                        enumerator.Dispose();
                }
            }
        }

        /// <summary>
        /// Archives passed documents in DMS.
        /// </summary>
        /// <param name="selectedDocuments"></param>
        /// <returns></returns>
        protected override IList<ITrayDocument> ArchiveDocuments(IList<ITrayDocument> selectedDocuments)
        {
            using (var methodTrace = Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this))
            {
                var archivedDocuments = new List<ITrayDocument>();
                try
                {
                    var archiveSuccess = true;

                    // With no selected document, nothing is archived and an empty list is
                    // returned.
                    if (SelectedDocument == null)
                    {
                        Tracer.SetMethodReturnValue(methodTrace, false);
                        return archivedDocuments;
                    }

                    // Record data is archived document by document, restoring each document's or
                    // container's own index data into the mask first. Every other type archives
                    // only the current SelectedDocument with the mask exactly as it stands.
                    if (indexMaskPresentation.SelectedIndexDataType == "RECORD")
                    {
                        // Captures the mask's current index data, which RemoveInvalidDocuments
                        // uses to decide which documents remain.
                        var indexData = indexMaskPresentation.StoreIndexData();
                        var existNoneContainerDocument = false;
                        var availableDocuments = RemoveInvalidDocuments(selectedDocuments, indexData);
                        // Task creation is allowed only when at most one document survives the
                        // filter. The finally block below restores the flag.
                        isTaskCreationAllowedInContext = availableDocuments.Count <= 1;

                        foreach (var document in selectedDocuments)
                        {
                            // The loop stops at the first document whose validation or archiving
                            // fails. Documents after it are neither archived nor flagged as
                            // skipped.
                            if (!archiveSuccess)
                            {
                                break;
                            }
                            // Documents removed by the filter are skipped and remembered, so that
                            // a message can follow after the loop.
                            if (!availableDocuments.Contains(document))
                            {
                                existNoneContainerDocument = true;
                                continue;
                            }
                            // A container is represented by its first document, which is archived
                            // with the container's index data. SelectedDocument is moved there,
                            // and that first document, not the loop document, goes into the result
                            // list.
                            if (document.Container != null)
                            {
                                SelectedDocument = document.Container.Documents.First();
                                indexMaskPresentation.RestoreIndexData(document.Container.IndexData, string.Empty);
                                archiveSuccess = DoValidationAndArchiveDocument(
                                    SelectedDocument,
                                    indexMaskPresentation,
                                    "DocumentBasketArchiveData",
                                    typeof(IndexMaskPresentation).FullName);
                                if (archiveSuccess)
                                {
                                    archivedDocuments.Add(SelectedDocument);
                                }
                            }
                            // Both branches test Container, which the loop never changes, so
                            // exactly one of them runs for each document.
                            if (document.Container == null)
                            {
                                SelectedDocument = document;
                                indexMaskPresentation.RestoreIndexData(document.IndexData, string.Empty);
                                archiveSuccess = DoValidationAndArchiveDocument(
                                    SelectedDocument,
                                    indexMaskPresentation,
                                    "DocumentBasketArchiveData",
                                    typeof(IndexMaskPresentation).FullName);
                                if (archiveSuccess)
                                {
                                    archivedDocuments.Add(SelectedDocument);
                                }
                            }
                        }
                        // The message appears only when something was skipped and at least one
                        // document was archived. If nothing was archived, no message is shown
                        // here.
                        if (existNoneContainerDocument && archivedDocuments.Count > 0)
                        {
                            var message = MessageManager.GetMessageObject("DKO10039");
                            if (message != null)
                            {
                                MessageManager.Show(message);
                            }
                        }
                    }
                    else
                    {
                        // Non-record types archive the single selected document once. The passed
                        // list is not used beyond the null check above.
                        archiveSuccess = DoValidationAndArchiveDocument(
                            SelectedDocument,
                            indexMaskPresentation,
                            "DocumentBasketArchiveData",
                            typeof(IndexMaskPresentation).FullName);
                        if (archiveSuccess)
                        {
                            archivedDocuments.Add(SelectedDocument);
                        }
                    }

                    // Focus returns to the first bound input of the view only after a successful
                    // archive.
                    if (archiveSuccess)
                        Utilities.ActivateFirstBoundInputControl(indexMaskSmartPart.PlatformObject as Control, false, false);

                    Tracer.SetMethodReturnValue(methodTrace, archiveSuccess);
                    return archivedDocuments;
                }
                catch (Exception exception)
                {
                    // Exceptions are traced and swallowed. The caller receives the documents
                    // archived before the failure.
                    Tracer.Error(Namespace.TraceCategory, exception);
                    Tracer.SetMethodReturnValue(methodTrace, false);
                    return archivedDocuments;
                }
                finally
                {
                    // Clearing the cached client and re-allowing tasks here covers every outcome,
                    // including the early return and exceptions.
                    DmsClient = null;
                    isTaskCreationAllowedInContext = true;
                }
            }
        }

        #region Validation

        /// <summary>
        /// Validates only those mandatory fields that have a ruleset in the named validation
        /// information, and flattens all their results into one list. Fields without a ruleset are
        /// ignored silently. ToList evaluates the query immediately.
        /// </summary>
        private IEnumerable<IValidationResult> Validate(string ruleSet, IEnumerable<string> mandatoryFields, object validationObject)
        {
            return mandatoryFields
                .Where(mandatoryItem => ValidationManager.ValidationInformation[ruleSet].Rulesets.ContainsKey(mandatoryItem))
                .Select(mandatoryItem => ValidationManager.Validate(validationObject, new ValidationParameters(mandatoryItem)))
                .SelectMany(mandatoryValidationResults => mandatoryValidationResults, (mandatoryValidationResults, result) => result).ToList();
        }

        /// <summary>
        /// Adds the year-of-assessment format results to the base validation. For each extender
        /// found, it sets the value to check and then validates the presentation against the named
        /// panel rule set. Without an active extender, the matching check is skipped.
        /// </summary>
        protected override void CallValidationExtenders(IValidationResultCollection resultCollection)
        {
            using (Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this))
            {
                // YearOfAssessmentListFormatValidation
                var yearOfAssessmentListValidatorExtender = indexMaskPresentation.GetActiveExtenders<IYearOfAssessmentListValidatorExtender>().FirstOrDefault();
                if (yearOfAssessmentListValidatorExtender != null)
                {
                    // The list text is assigned before the Validate call that follows, so that
                    // call runs with this value in place.
                    yearOfAssessmentListValidatorExtender.ObjectToValidate = indexMaskPresentation.SelectedYearOfAssessmentList;
                    var yearOfAssessmentListValidationResults = ValidationManager.Validate(indexMaskPresentation, new ValidationParameters("panelYearOfAssessmentListFormat", new Collection<IExtender>(), new ExtenderContext()));
                    resultCollection.AddRange(yearOfAssessmentListValidationResults);
                }

                // YearOfAssessmentFormatValidation
                var yearOfAssessmentValidatorExtender = indexMaskPresentation.GetActiveExtenders<IYearOfAssessmentValidatorExtender>().FirstOrDefault();
                if (yearOfAssessmentValidatorExtender != null)
                {
                    // Convert.ToString turns an unset year into an empty string, so an unset year
                    // is checked as empty text.
                    yearOfAssessmentValidatorExtender.ObjectToValidate = Convert.ToString(indexMaskPresentation.SelectedYearOfAssessment);
                    var yearOfAssessmentValidationResults = ValidationManager.Validate(indexMaskPresentation, new ValidationParameters("panelYearOfAssessmentFormat", new Collection<IExtender>(), new ExtenderContext()));
                    resultCollection.AddRange(yearOfAssessmentValidationResults);
                }
            }
        }

        #endregion

        #region Archiv

        /// <summary>
        /// Builds the archive properties for a tax-client document from the mask selections. Client
        /// and order come from data access; company data comes from the order when it carries a
        /// company, and from the client otherwise. Archive details, dates, staff and creator
        /// entries follow, and active extenders append their own pairs. Optional fields are added
        /// only when set, but several keys are always added, possibly empty, so the later
        /// empty-value check rejects them. Exceptions are traced and rethrown.
        /// </summary>
        private Dictionary<string, string> BuildArchiveData(Guid guid)
        {
            using (var methodTrace = Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this, guid))
            {
                try
                {
                    var propertyList = new Dictionary<string, string>();
                    // Allgemeine Steuerungsfelder
                    var dmsClient = indexMaskPresentation.Clients.FirstOrDefault(c => c.Number == indexMaskPresentation.SelectedClientNumber);
                    var assign = indexMaskPresentation.Assignments.FirstOrDefault(a => a.YearOfAssignmentAndNumber == indexMaskPresentation.SelectedAssignment);
                    var acl = indexMaskPresentation.AccessControlLists.FirstOrDefault(a => a.ID == indexMaskPresentation.SelectedAccessControlList);
                    // Archivdetails
                    var yearOfAssessment = indexMaskPresentation.SelectedYearOfAssessment;
                    var yearOfAssessmentList = indexMaskPresentation.SelectedYearOfAssessmentList;
                    var monthOfAssessment = indexMaskPresentation.SelectedMonthOfAssessment;
                    var bereich = indexMaskPresentation.Bereich.FirstOrDefault(b => b.ID == indexMaskPresentation.SelectedBereich);
                    var ordner = indexMaskPresentation.Ordner.FirstOrDefault(o => o.ID == indexMaskPresentation.SelectedOrdner);
                    var register = indexMaskPresentation.Register.FirstOrDefault(r => r.ID == indexMaskPresentation.SelectedRegister);
                    var topic = indexMaskPresentation.Topic;
                    var topicExtension = indexMaskPresentation.TopicExtension;
                    var documentStatus = indexMaskPresentation.DocumentStatus.FirstOrDefault(ds => ds.ID == indexMaskPresentation.SelectedDocumentStatus);
                    var employee = indexMaskPresentation.Employees.FirstOrDefault(e => e.Number == indexMaskPresentation.SelectedEmployee);
                    var worker = indexMaskPresentation.Workers.FirstOrDefault(w => w.SysRowId == indexMaskPresentation.SelectedWorker);
                    var note = indexMaskPresentation.Note;
                    var topicRule = indexMaskPresentation.TopicRules.FirstOrDefault(tr => tr.ID == indexMaskPresentation.SelectedTopicRule);

                    // Every key goes through Add, so a second entry for the same key, for example
                    // from an extender, throws ArgumentException.
                    propertyList.Add("UNIQUE_DOK_ID", guid.ToString()); // ID des Dokuments

                    IClient clientInfo = null;
                    IOrder orderInfo = null;

                    // Data access is queried only for a matched client with a non-empty ID.
                    // Otherwise no client, order or company keys are written.
                    if (dmsClient != null && dmsClient.ID != Guid.Empty)
                    {
                        var clientId = dmsClient.ID;

                        // With an order selected, one call returns the order together with its
                        // client. Without an order, only the client is fetched.
                        if (assign != null && !string.IsNullOrEmpty(assign.YearOfAssignmentAndNumber))
                        {
                            orderInfo = DmsDataAccess.GetDmsClientAndOrderInformation(clientId, assign.YearOfAssignmentAndNumber);
                            clientInfo = orderInfo.Client;
                        }
                        else
                        {
                            clientInfo = DmsDataAccess.GetDmsClientInformation(clientId);
                        }
                    }

                    // Company data comes from the client only when the order supplies no company
                    // with a positive identifier. The order branch below uses the opposite
                    // condition, so each KZL_ key is written at most once.
                    if (clientInfo != null && clientInfo.Guid != null)
                    {
                        propertyList.Add("MANDANT_ID", clientInfo.Identifier);
                        propertyList.Add("MANDANT_NR", clientInfo.Number);
                        propertyList.Add("MANDANT_BEZ", clientInfo.Name);
                        if (!string.IsNullOrEmpty(clientInfo.Group))
                        {
                            propertyList.Add("MANDANT_GRUPPE", clientInfo.Group);
                        }
                        // Kanzlei ermitteln nur wenn nicht schon durch den Auftrag zur Verfügung gestellt
                        if (orderInfo == null || orderInfo.Company == null || orderInfo.Company.Identifier <= 0)
                        {
                            SetCompanyInformationByClient(clientInfo, propertyList);
                        }
                    }

                    // Order keys are added only when an order exists. Its company keys go through
                    // SetCompanyInformationByOrder.
                    if (orderInfo != null)
                    {
                        propertyList.Add("AUFTRAG_AJ_NR", orderInfo.YearNumber);
                        propertyList.Add("AUFTRAG_BEZ", orderInfo.Name);

                        // Kanzlei ermitteln
                        if (orderInfo.Company != null && orderInfo.Company.Identifier > 0)
                        {
                            SetCompanyInformationByOrder(orderInfo, propertyList);
                        }
                    }

                    // VJ joins the single year and the year list with a semicolon. Example: year Y
                    // with list "A;B" gives "Y;A;B"; only the list gives "A;B"; if neither is set,
                    // VJ is left out.
                    if (yearOfAssessment != null)
                    {
                        if (!string.IsNullOrEmpty(yearOfAssessmentList))
                        {
                            propertyList.Add("VJ", Convert.ToString(yearOfAssessment) + ";" + yearOfAssessmentList);
                        }
                        else
                        {
                            propertyList.Add("VJ", Convert.ToString(yearOfAssessment));
                        }
                    }
                    else if (!string.IsNullOrEmpty(yearOfAssessmentList))
                    {
                        propertyList.Add("VJ", yearOfAssessmentList);
                    }
                    // Convert.ToString writes the month exactly as the selection holds it.
                    if (monthOfAssessment != null)
                    {
                        propertyList.Add("VM", Convert.ToString(monthOfAssessment));
                    }
                    // The area keys are always added, empty when nothing is selected. A missing
                    // area therefore fails the later empty-value check and blocks archiving.
                    propertyList.Add("ARP_BEREICH_ID", bereich != null ? bereich.ID : string.Empty);
                    propertyList.Add("ARP_BEREICH_BEZ", bereich != null ? bereich.Description_Dms : string.Empty);
                    // Folder and register keys are written only when the selection has a
                    // description, so an undescribed folder is left out instead of being rejected.
                    if (ordner != null && !string.IsNullOrEmpty(ordner.Description))
                    {
                        propertyList.Add("ARP_ORDNER_ID", ordner != null ? ordner.ID : string.Empty);
                        propertyList.Add("ARP_ORDNER_BEZ", ordner != null ? ordner.Description : string.Empty);
                    }

                    if (register != null && !string.IsNullOrEmpty(register.Description))
                    {
                        propertyList.Add("ARP_REGISTER_ID", register.ID);
                        propertyList.Add("ARP_REGISTER_BEZ", register.Description);
                    }

                    // DOKU_STATUS is always added. An unselected status leaves it empty, which
                    // stops archiving at the empty-value check.
                    propertyList.Add("DOKU_STATUS", documentStatus != null ? documentStatus.Description : string.Empty);
                    if (indexMaskPresentation.DocumentDate != null)
                    {
                        // Dates are written as current-culture short date strings. A reminder date
                        // also sets WV_CHECK to "1".
                        propertyList.Add("DOKU_DATUM", Convert.ToDateTime(indexMaskPresentation.DocumentDate).ToShortDateString());
                    }
                    if (indexMaskPresentation.ReminderDate != null)
                    {
                        propertyList.Add("WV_DATUM", Convert.ToDateTime(indexMaskPresentation.ReminderDate).ToShortDateString());
                        propertyList.Add("WV_CHECK", "1");
                    }
                    // Worker name and number are each written only when present.
                    if (worker != null)
                    {
                        if (!string.IsNullOrEmpty(worker.Description))
                        {
                            propertyList.Add("PERSONAL_NAME", worker.Description);
                        }
                        if (!string.IsNullOrEmpty(worker.ID))
                        {
                            propertyList.Add("PERSONAL_NR", worker.ID);
                        }
                    }
                    // BETREFF and the ERLEDIGUNG_ pair are always added. A missing topic or
                    // employee leaves empty or null values, which CheckDmsEmployee or the
                    // empty-value check reject. ERLEDIGUNG_BEZ is later replaced by the name that
                    // data access returns for the number.
                    propertyList.Add("BETREFF", topic);
                    propertyList.Add("ERLEDIGUNG_PNR", employee != null ? Convert.ToString(employee.Number) : string.Empty);
                    propertyList.Add("ERLEDIGUNG_BEZ", employee != null ? employee.Name : string.Empty);
                    // Creation date and time come from today and now in the current culture.
                    // Creator and author both take the value of GetCurrentUserLangname.
                    propertyList.Add("ERSTELL_DATUM", DateTime.Today.ToShortDateString());
                    propertyList.Add("ERSTELL_ZEIT", DateTime.Now.ToLongTimeString());
                    propertyList.Add("ERSTELLER_BEZ", SaperionAccessController.GetCurrentUserLangname());
                    propertyList.Add("AUTOR_BEZ", SaperionAccessController.GetCurrentUserLangname());
                    propertyList.Add("BEST_PRACTICE", "0");
                    if (indexMaskPresentation.ReferenceFile)
                    {
                        propertyList.Add("HANDAKTE_CHECK", "1");
                    }
                    if (acl != null && !string.IsNullOrEmpty(acl.Description))
                    {
                        propertyList.Add("DOKU_ACL", acl.Description);
                    }
                    if (!string.IsNullOrEmpty(note))
                    {
                        // The note is prefixed, in brackets, with GetCurrentUserLangname's value
                        // and the current time, followed by a line break. SHOW_BEMERKUNG is set
                        // only when a note exists.
                        propertyList.Add("BEMERKUNG", "[" + SaperionAccessController.GetCurrentUserLangname() + " " + DateTime.Now + "]" + Environment.NewLine + note);
                        if (indexMaskPresentation.ShowNote)
                        {
                            propertyList.Add("SHOW_BEMERKUNG", "1");
                        }
                    }

                    if (topicRule != null && !string.IsNullOrEmpty(topicRule.Description))
                    {
                        propertyList.Add("BETREFF_EXT", topicRule.Description);
                    }

                    if (!string.IsNullOrEmpty(topicExtension))
                    {
                        propertyList.Add("WI_BEZ", topicExtension);
                    }

                    // Extender pairs are added last and go through Add, so a key already set above
                    // makes the whole build throw.
                    foreach (var propertyDictionary in indexMaskPresentation.GetActiveExtenders<IIndexMaskPresentationExtender>().Select(presentationExtender => presentationExtender.GetArchiveData()).SelectMany(extenderPropertyList => extenderPropertyList))
                    {
                        propertyList.Add(propertyDictionary.Key, propertyDictionary.Value);
                    }

                    Tracer.SetMethodReturnValue(methodTrace, propertyList);
                    return propertyList;
                }
                catch (Exception exception)
                {
                    Tracer.Error(Namespace.TraceCategory, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes the client's company, branch and subject-group keys. Each group is written only
        /// when its identifier is set: a positive number for the company, non-empty text for the
        /// others. None of these keys may already be present.
        /// </summary>
        private static void SetCompanyInformationByClient(Torderel.PeldeRel.Shared.Interfaces.DomainModel.IClient dmsClient, Dictionary<string, string> propertyList)
        {
            if (dmsClient.Company != null && dmsClient.Company.Identifier > 0)
            {
                var company = dmsClient.Company;
                propertyList.Add("KZL_UNT_ID", Convert.ToString(company.Identifier));
                propertyList.Add("KZL_UNT_NR", company.Number);
                propertyList.Add("KZL_UNTERNEHMEN_BEZ", company.Name);
            }

            if (dmsClient.Branch != null && !string.IsNullOrEmpty(dmsClient.Branch.Identifier))
            {
                var branch = dmsClient.Branch;
                propertyList.Add("KZL_NL_ID", branch.Identifier);
                propertyList.Add("KZL_NL_NR", branch.Number);
                propertyList.Add("KZL_NL_BEZ", branch.Name);
            }

            if (dmsClient.SubjectGroup != null && !string.IsNullOrEmpty(dmsClient.SubjectGroup.Identifier))
            {
                var subjectGroup = dmsClient.SubjectGroup;
                propertyList.Add("KZL_SG_ID", subjectGroup.Identifier);
                propertyList.Add("KZL_SG_NR", subjectGroup.Number);
                propertyList.Add("KZL_SACHGEBIET_BEZ", subjectGroup.Name);
            }
        }

        /// <summary>
        /// Writes the same keys as SetCompanyInformationByClient, taken from the order instead.
        /// Here the company number is converted to text.
        /// </summary>
        private static void SetCompanyInformationByOrder(Torderel.PeldeRel.Shared.Interfaces.DomainModel.IOrder dmsOrder, Dictionary<string, string> propertyList)
        {
            if (dmsOrder.Company != null && dmsOrder.Company.Identifier > 0)
            {
                var company = dmsOrder.Company;
                propertyList.Add("KZL_UNT_ID", Convert.ToString(company.Identifier));
                propertyList.Add("KZL_UNT_NR", Convert.ToString(company.Number));
                propertyList.Add("KZL_UNTERNEHMEN_BEZ", company.Name);
            }

            if (dmsOrder.Branch != null && !string.IsNullOrEmpty(dmsOrder.Branch.Identifier))
            {
                var branch = dmsOrder.Branch;
                propertyList.Add("KZL_NL_ID", branch.Identifier);
                propertyList.Add("KZL_NL_NR", branch.Number);
                propertyList.Add("KZL_NL_BEZ", branch.Name);
            }

            if (dmsOrder.SubjectGroup != null && !string.IsNullOrEmpty(dmsOrder.SubjectGroup.Identifier))
            {
                var subjectGroup = dmsOrder.SubjectGroup;
                propertyList.Add("KZL_SG_ID", subjectGroup.Identifier);
                propertyList.Add("KZL_SG_NR", subjectGroup.Number);
                propertyList.Add("KZL_SACHGEBIET_BEZ", subjectGroup.Name);
            }
        }

        /// <summary>
        /// Builds archive properties for a case-file document. Client and order come from the case
        /// file looked up by the selected law file's ID. When either is missing,
        /// ReadPhantasyMandant or ReadPhantasyAuftrag fills the MANDANT_ or AUFTRAG_ keys.
        /// Case-file reference keys follow, then the same detail, staff, note and extender keys as
        /// in BuildArchiveData. Exceptions are traced and rethrown.
        /// </summary>
        private Dictionary<string, string> BuildArchiveDataLawFile(Guid guid)
        {
            using (var methodTrace = Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this, guid))
            {
                try
                {
                    var propertyList = new Dictionary<string, string>();
                    // Allgemeine Steuerungsfelder
                    var acl = indexMaskPresentation.AccessControlLists.FirstOrDefault(a => a.ID == indexMaskPresentation.SelectedAccessControlList);
                    // Archivdetails
                    var bereich = indexMaskPresentation.Bereich.FirstOrDefault(b => b.ID == indexMaskPresentation.SelectedBereich);
                    var ordner = indexMaskPresentation.Ordner.FirstOrDefault(o => o.ID == indexMaskPresentation.SelectedOrdner);
                    var register = indexMaskPresentation.Register.FirstOrDefault(r => r.ID == indexMaskPresentation.SelectedRegister);
                    var topic = indexMaskPresentation.Topic;
                    var topicExtension = indexMaskPresentation.TopicExtension;
                    var documentStatus = indexMaskPresentation.DocumentStatus.FirstOrDefault(ds => ds.ID == indexMaskPresentation.SelectedDocumentStatus);
                    var employee = indexMaskPresentation.Employees.FirstOrDefault(e => e.Number == indexMaskPresentation.SelectedEmployee);
                    var worker = indexMaskPresentation.Workers.FirstOrDefault(w => w.SysRowId == indexMaskPresentation.SelectedWorker);
                    var note = indexMaskPresentation.Note;
                    var topicRule = indexMaskPresentation.TopicRules.FirstOrDefault(tr => tr.ID == indexMaskPresentation.SelectedTopicRule);

                    propertyList.Add("UNIQUE_DOK_ID", guid.ToString()); // ID des Dokuments

                    IClient dmsClient = null;
                    IOrder dmsOrder = null;
                    ICaseFile dmsCasefile = null;

                    // Without a matching law file, no case file is read, and both the client and
                    // the order keys come from the phantasy reads below.
                    var dmsLawFile = indexMaskPresentation.Lawfiles.FirstOrDefault(l => l.ID == indexMaskPresentation.SelectedLawfile);
                    if (dmsLawFile != null)
                    {
                        // The law file ID is parsed as a Guid. Text that is not in Guid format
                        // throws FormatException, which is traced and rethrown.
                        dmsCasefile = DmsDataAccess.GetDmsCasefileInformation(new Guid(dmsLawFile.ID));
                        if (dmsCasefile != null)
                        {
                            dmsClient = dmsCasefile.Client;
                            dmsOrder = dmsCasefile.Order;
                        }
                    }

                    // Same client and company rule as in BuildArchiveData: company keys come from
                    // the client only when the order carries no company.
                    if (dmsClient != null && dmsClient.Guid != null)
                    {
                        propertyList.Add("MANDANT_ID", dmsClient.Identifier);
                        propertyList.Add("MANDANT_NR", dmsClient.Number);
                        propertyList.Add("MANDANT_BEZ", dmsClient.Name);
                        if (!string.IsNullOrEmpty(dmsClient.Group))
                        {
                            propertyList.Add("MANDANT_GRUPPE", dmsClient.Group);
                        }

                        // Kanzlei ermitteln nur wenn nicht schon durch den Auftrag zur Verfügung gestellt 
                        if (dmsOrder == null || dmsOrder.Company == null || dmsOrder.Company.Identifier <= 0)
                        {
                            SetCompanyInformationByClient(dmsClient, propertyList);
                        }
                    }
                    else
                    {
                        // Without a case-file client, the MANDANT_ keys come from this read
                        // instead. No group or company keys are written in that case.
                        var dmsPhantasyClient = DmsDataAccess.ReadPhantasyMandant();

                        propertyList.Add("MANDANT_ID", dmsPhantasyClient.ID);
                        propertyList.Add("MANDANT_NR", dmsPhantasyClient.Number);
                        propertyList.Add("MANDANT_BEZ", dmsPhantasyClient.Description);
                    }

                    if (dmsOrder != null)
                    {
                        propertyList.Add("AUFTRAG_AJ_NR", dmsOrder.YearNumber);
                        propertyList.Add("AUFTRAG_BEZ", dmsOrder.Name);

                        // Kanzlei ermitteln
                        if (dmsOrder.Company != null && dmsOrder.Company.Identifier > 0)
                        {
                            SetCompanyInformationByOrder(dmsOrder, propertyList);
                        }
                    }
                    else
                    {
                        // Likewise, when the case file has no order, the AUFTRAG_ keys come from
                        // this read, and its ID fills the year-number key.
                        var dmsPhantasyOrder = DmsDataAccess.ReadPhantasyAuftrag();

                        propertyList.Add("AUFTRAG_AJ_NR", dmsPhantasyOrder.ID);
                        propertyList.Add("AUFTRAG_BEZ", dmsPhantasyOrder.Description);
                    }

                    if (dmsCasefile != null)
                    {
                        // Reference number and rubrum are always added for a case file. Register
                        // number, clerk name and clerk number are added only when set.
                        propertyList.Add("RA_AKTEN_NR", dmsCasefile.CaseFileReference.Number);
                        propertyList.Add("RA_RUBRUM", dmsCasefile.CaseFileReference.Rubrum);
                        if (!string.IsNullOrEmpty(dmsCasefile.CaseFileReference.RegisterNumber))
                        {
                            propertyList.Add("RA_REGISTER_NR", dmsCasefile.CaseFileReference.RegisterNumber);
                        }

                        if (!string.IsNullOrEmpty(dmsCasefile.AccountingClerkName))
                        {
                            propertyList.Add("RA_SB", dmsCasefile.AccountingClerkName);
                        }
                        if (dmsCasefile.AccountingClerkNumber != null)
                        {
                            propertyList.Add("RA_SB_NR", dmsCasefile.AccountingClerkNumber.ToString());
                        }
                    }

                    // From here on, the keys and their empty-value behaviour match
                    // BuildArchiveData, so area, status, topic and employee gaps block archiving
                    // in the same way.
                    propertyList.Add("ARP_BEREICH_ID", bereich != null ? bereich.ID : string.Empty);
                    propertyList.Add("ARP_BEREICH_BEZ", bereich != null ? bereich.Description_Dms : string.Empty);
                    if (ordner != null && !string.IsNullOrEmpty(ordner.Description))
                    {
                        propertyList.Add("ARP_ORDNER_ID", ordner != null ? ordner.ID : string.Empty);
                        propertyList.Add("ARP_ORDNER_BEZ", ordner != null ? ordner.Description : string.Empty);
                    }

                    if (register != null && !string.IsNullOrEmpty(register.Description))
                    {
                        propertyList.Add("ARP_REGISTER_ID", register.ID);
                        propertyList.Add("ARP_REGISTER_BEZ", register.Description);
                    }

                    propertyList.Add("DOKU_STATUS", documentStatus != null ? documentStatus.Description : string.Empty);
                    if (indexMaskPresentation.DocumentDate != null)
                    {
                        propertyList.Add("DOKU_DATUM", Convert.ToDateTime(indexMaskPresentation.DocumentDate).ToShortDateString());
                    }
                    if (indexMaskPresentation.ReminderDate != null)
                    {
                        propertyList.Add("WV_DATUM", Convert.ToDateTime(indexMaskPresentation.ReminderDate).ToShortDateString());
                        propertyList.Add("WV_CHECK", "1");
                    }
                    if (worker != null)
                    {
                        if (!string.IsNullOrEmpty(worker.Description))
                        {
                            propertyList.Add("PERSONAL_NAME", worker.Description);
                        }
                        if (!string.IsNullOrEmpty(worker.ID))
                        {
                            propertyList.Add("PERSONAL_NR", worker.ID);
                        }
                    }
                    propertyList.Add("BETREFF", topic);
                    propertyList.Add("ERLEDIGUNG_PNR", employee != null ? Convert.ToString(employee.Number) : string.Empty);
                    propertyList.Add("ERLEDIGUNG_BEZ", employee != null ? employee.Name : string.Empty);
                    propertyList.Add("ERSTELL_DATUM", DateTime.Today.ToShortDateString());
                    propertyList.Add("ERSTELL_ZEIT", DateTime.Now.ToLongTimeString());
                    propertyList.Add("ERSTELLER_BEZ", SaperionAccessController.GetCurrentUserLangname());
                    propertyList.Add("AUTOR_BEZ", SaperionAccessController.GetCurrentUserLangname());
                    propertyList.Add("BEST_PRACTICE", "0");
                    if (acl != null && !string.IsNullOrEmpty(acl.Description))
                    {
                        propertyList.Add("DOKU_ACL", acl.Description);
                    }
                    if (!string.IsNullOrEmpty(note))
                    {
                        propertyList.Add("BEMERKUNG", "[" + SaperionAccessController.GetCurrentUserLangname() + " " + DateTime.Now + "]" + Environment.NewLine + note);
                        if (indexMaskPresentation.ShowNote)
                        {
                            propertyList.Add("SHOW_BEMERKUNG", "1");
                        }
                    }
                    if (indexMaskPresentation.ReferenceFile)
                    {
                        propertyList.Add("HANDAKTE_CHECK", "1");
                    }
                    if (topicRule != null && !string.IsNullOrEmpty(topicRule.Description))
                    {
                        propertyList.Add("BETREFF_EXT", topicRule.Description);
                    }

                    if (!string.IsNullOrEmpty(topicExtension))
                    {
                        propertyList.Add("WI_BEZ", topicExtension);
                    }

                    foreach (var propertyDictionary in indexMaskPresentation.GetActiveExtenders<IIndexMaskPresentationExtender>().Select(presentationExtender => presentationExtender.GetArchiveData()).SelectMany(extenderPropertyList => extenderPropertyList))
                    {
                        propertyList.Add(propertyDictionary.Key, propertyDictionary.Value);
                    }

                    Tracer.SetMethodReturnValue(methodTrace, propertyList);
                    return propertyList;
                }
                catch (Exception exception)
                {
                    Tracer.Error(Namespace.TraceCategory, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds the smaller property set for a record document: client keys, year and month as
        /// JAHR and MONAT, record status, booking text, plain note and ACL. It reads the cached
        /// DmsClient and throws ArgumentException when no client resolves. No staff keys are
        /// written, and ArchiveDocumentToDms skips the staff and empty-value checks for this type.
        /// </summary>
        private Dictionary<string, string> BuildRecordData(Guid guid)
        {
            using (var methodTrace = Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this, guid))
            {
                try
                {
                    var propertyList = new Dictionary<string, string>();
                    // Allgemeine Steuerungsfelder
                    var documentYear = indexMaskPresentation.SelectedYearOfAssessment;
                    var documentMonth = indexMaskPresentation.SelectedMonthOfAssessment;
                    //Buchungsinformationen
                    var topic = indexMaskPresentation.Topic;
                    var note = indexMaskPresentation.Note;
                    var selectedRecordBusinessInformation = indexMaskPresentation.BelegStatus.FirstOrDefault(bs => bs.ID == indexMaskPresentation.SelectedBelegStatus);
                    var acl = indexMaskPresentation.AccessControlLists.FirstOrDefault(a => a.ID == indexMaskPresentation.SelectedAccessControlList);

                    propertyList.Add("UNIQUE_DOK_ID", guid.ToString()); // ID des Dokuments

                    var dmsClient = DmsClient;
                    // Unlike the other builders, this tests Guid with IsNullOrEmpty, so a client
                    // with an empty Guid also throws.
                    if (dmsClient != null && !string.IsNullOrEmpty(dmsClient.Guid))
                    {
                        propertyList.Add("MANDANT_ID", dmsClient.Identifier);
                        propertyList.Add("MANDANT_NR", dmsClient.Number);
                        propertyList.Add("MANDANT_BEZ", dmsClient.Name);
                        if (!string.IsNullOrEmpty(dmsClient.Group))
                        {
                            propertyList.Add("MANDANT_GRUPPE", dmsClient.Group);
                        }
                    }
                    else
                    {
                        throw new ArgumentException("Der Mandant ist nicht vorhanden in PELDEREL classic!");
                    }
                    if (documentYear != null)
                    {
                        propertyList.Add("JAHR", Convert.ToString(documentYear));
                    }
                    if (documentMonth != null)
                    {
                        propertyList.Add("MONAT", Convert.ToString(documentMonth));
                    }
                    //Buchungsinformationen
                    propertyList.Add("BELEG_STATUS", selectedRecordBusinessInformation != null ? selectedRecordBusinessInformation.Description : string.Empty);
                    propertyList.Add("BUCHUNGSTEXT", topic);
                    if (!string.IsNullOrEmpty(note))
                    {
                        // Unlike the archive builders, the note is stored without the user and
                        // time prefix.
                        propertyList.Add("BEMERKUNG", note);
                    }

                    if (acl != null && !string.IsNullOrEmpty(acl.Description))
                    {
                        propertyList.Add("DOKU_ACL", acl.Description);
                    }

                    Tracer.SetMethodReturnValue(methodTrace, propertyList);
                    return propertyList;
                }
                catch (Exception exception)
                {
                    Tracer.Error(Namespace.TraceCategory, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Archives the document in DMS. 
        /// meanwhile task entries will be added silently for document
        /// </summary>
        /// <param name="selectedDocument"></param>
        /// <returns></returns>
        protected override Guid? ArchiveDocumentToDms(ITrayDocument selectedDocument)
        {
            using (var methodTrace = Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this))
            {
                try
                {
                    var document = selectedDocument;
                    // A null document shows a message and returns null.
                    if (document == null)
                    {
                        MessageManager.Show(this, "DKO10005");
                        Tracer.SetMethodReturnValue(methodTrace, null);
                        return null;
                    }
                    // Returns null when the login wait reports failure; no trace return value is
                    // set on this path.
                    if (!SaperionAccessController.WaitForLogInAndShowMessage(MessageManager, this))
                    {
                        return null;
                    }
                    var checkValidation = true;
                    // Reuses the document's Guid when it has one, and otherwise creates a new one.
                    // Either way, that Guid is the value returned on success.
                    var documentUid = document.Guid ?? Guid.NewGuid();
                    var propertyList = new Dictionary<string, string>();
                    var archiveType = string.Empty;

                    // An unknown type leaves the dictionary and the archive type empty.
                    // CheckDmsEmployee then finds no ERLEDIGUNG_ keys and returns false, so
                    // nothing is archived.
                    switch (indexMaskPresentation.SelectedIndexDataType)
                    {
                        case "TAXCLIENT":
                            propertyList = BuildArchiveData(documentUid);
                            archiveType = "I_ARCHIV";
                            break;
                        case "RECORD":
                            propertyList = BuildRecordData(documentUid);
                            archiveType = "I_BELEG";
                            // Records skip all three checks below.
                            checkValidation = false;
                            break;
                        case "LAWFILE":
                            propertyList = BuildArchiveDataLawFile(documentUid);
                            archiveType = "I_ARCHIV";
                            break;
                    }                  

                    // The checks run in sequence and stop at the first failure, each showing its
                    // own message. CheckDmsEmployee may replace ERLEDIGUNG_BEZ and
                    // CheckDmsNoticeEmployee may add KENNTNIS_BEZ before the empty-value check
                    // inspects every key.
                    if (!checkValidation || (CheckDmsEmployee(propertyList) && CheckDmsNoticeEmployee(propertyList) && CheckDictionaryForEmptyValues(propertyList)))
                    {
                        using (var traceScope = new TraceScope(WorkflowModule.AddNewDocumentToSaperion, "Dokument ins DMS ablegen"))
                        {
                            // Task data is read from the mask before the document is added, so it
                            // reflects the values just used for the properties.
                            var taskInformation = CreateTaskInformation(documentUid);
                            if (SaperionAccessController.AddNewDocument(archiveType, GetDocumentName(), BuildFileList(document), propertyList))
                            {
                                //check if set to create and link
                                if (indexMaskPresentation.CreateTaskLinks && isTaskCreationAllowedInContext)
                                {
                                    // A task is created only when the mask option and the context
                                    // flag both allow it. The wait cursor is turned off just
                                    // before the task manager is called.
                                    DisableWaitCursorForModalCall();
                                    var taskManger = Services.Get<ITaskManager>();
                                    taskManger.CreateTask(taskInformation);
                                }

                                Tracer.SetMethodReturnValue(methodTrace, documentUid);
                                traceScope.Done();
                                return documentUid;
                            }
                        }
                    }
                    else
                    {
                        Tracer.SetMethodReturnValue(methodTrace, null);
                        return null;
                    }
                }
                catch (Exception exception)
                {
                    // Any exception, including those rethrown by the builders, is traced and
                    // yields null.
                    Tracer.Error(Namespace.TraceCategory, exception);
                    Tracer.SetMethodReturnValue(methodTrace, null);
                    return null;
                }
                // Reached when AddNewDocument returns false.
                Tracer.SetMethodReturnValue(methodTrace, null); 
                return null;
            }
        }

        /// <summary>
        /// Turns off the application-wide wait cursor and sends message 32 to the active form, with
        /// the form's own handle and 1 as parameters. With no active form, only the flag changes.
        /// Exceptions are traced and ignored.
        /// </summary>
        private void DisableWaitCursorForModalCall()
        {
            using (var methodTrace = Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this))
            {
                try
                {
                    Application.UseWaitCursor = false;
                    var mainform = Form.ActiveForm;
                    if (mainform != null)
                    {
                        Windowing.SendMessage(
                            mainform.Handle,
                            32,
                            mainform.Handle,
                            new IntPtr(1)
                        );
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Error(Namespace.TraceCategory, ex);
                    Tracer.SetMethodReturnValue(methodTrace, null);
                }
            }
        }

        /// <summary>
        /// Fills a task information object from the mask: document Guid, client, law file, index
        /// data type, topic and employee. Missing selections become Guid.Empty or empty strings. A
        /// law file ID that is not in Guid format throws, and ArchiveDocumentToDms catches that.
        /// </summary>
        private ITaskInformation CreateTaskInformation(Guid documentUid)
        {
            var taskInformation = Services.Get<ITaskInformation>();

            taskInformation.DocumentUid = documentUid;

            var clientInformation = indexMaskPresentation.Clients.FirstOrDefault(c => c.Number == indexMaskPresentation.SelectedClientNumber);

            taskInformation.ClientUid = clientInformation != null ? clientInformation.ID : Guid.Empty;

            var dmsLawFile = indexMaskPresentation.Lawfiles.FirstOrDefault(l => l.ID == indexMaskPresentation.SelectedLawfile);

            taskInformation.LawFileUid = dmsLawFile != null && dmsLawFile.ID != null ? new Guid(dmsLawFile.ID) : Guid.Empty;

            taskInformation.DocumentContext = indexMaskPresentation.SelectedIndexDataType ?? string.Empty;

            taskInformation.DocumentTitle = indexMaskPresentation.Topic ?? string.Empty;

            var employee = indexMaskPresentation.Employees.FirstOrDefault(e => e.Number == indexMaskPresentation.SelectedEmployee);

            taskInformation.EmployeeUid = employee != null ? employee.Id : Guid.Empty;

            return taskInformation;
        }

        /// <summary>
        /// Checks the completing employee's number with data access. It returns false without a
        /// message when either ERLEDIGUNG_ key is missing. State 1 accepts the employee and
        /// overwrites ERLEDIGUNG_BEZ with the returned name. State 0 and every other state show a
        /// message with the description and number, and return false.
        /// </summary>
        private bool CheckDmsEmployee(Dictionary<string, string> propertyList)
        {
            using (var methodTrace = Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this, propertyList))
            {
                var checkSuccess = false;
                var employeeNumberExists = propertyList.TryGetValue("ERLEDIGUNG_PNR", out var employeeNumber);
                var employeeBezExists = propertyList.TryGetValue("ERLEDIGUNG_BEZ", out var employeeDescription);
                if (employeeNumberExists && employeeBezExists)
                {
                    DmsDataAccess.CheckUserId(employeeNumber, out var employeeState, out var employeeBez);
                    switch (employeeState)
                    {
                        case 0:
                            MessageManager.Show(this, "DKO10012", employeeDescription, employeeNumber);
                            break;
                        case 1:
                            propertyList["ERLEDIGUNG_BEZ"] = employeeBez;
                            checkSuccess = true;
                            break;
                        default:
                            MessageManager.Show(this, "DKO10013", employeeDescription, employeeNumber, employeeState);
                            break;
                    }
                }

                Tracer.SetMethodReturnValue(methodTrace, checkSuccess);
                return checkSuccess;
            }
        }

        /// <summary>
        /// Checks every selected notice employee the same way and collects the accepted names, each
        /// followed by a semicolon, into KENNTNIS_BEZ. Example: accepted users "A" and "B" give
        /// "A;B;". The first rejected number shows its message and ends the loop, and then no key
        /// is added. An empty selection returns true and adds nothing.
        /// </summary>
        private bool CheckDmsNoticeEmployee(Dictionary<string, string> propertyList)
        {
            using (var methodTrace = Tracer.TraceMethod(Level.Standard, "PeldeRel.Dokumentekorb.Performance", this, propertyList))
            {
                var checkSuccess = true;

                var messageBuilder = new System.Text.StringBuilder();
                int userState;
                string userName;
                foreach (int pnr in indexMaskPresentation.SelectedNoticeEmployees)
                {
                    var employee = indexMaskPresentation.Employees.FirstOrDefault(e => e.Number == pnr);
                    // The name in the message comes from the mask's employee list and is empty for
                    // an unknown number. Only accepted entries use the name returned by data
                    // access.
                    var employeeName = employee == null ? string.Empty : employee.Name;

                    DmsDataAccess.CheckUserId(Convert.ToString(pnr), out userState, out userName);

                    switch (userState)
                    {
                        case 0:
                            MessageManager.Show(this, "DKO10012", employeeName, pnr);
                            checkSuccess = false;
                            break;
                        case 1:
                            messageBuilder.Append(userName);
                            messageBuilder.Append(";");
                            break;
                        default:
                            MessageManager.Show(this, "DKO10013", employeeName, pnr, userState);
                            checkSuccess = false;
                            break;
                    }
                    if (!checkSuccess)
                    {
                        break;
                    }
                }
                if (checkSuccess && messageBuilder.Length > 0)
                {
                    // Add throws if KENNTNIS_BEZ is already present, for example from an extender.
                    propertyList.Add("KENNTNIS_BEZ", messageBuilder.ToString());
                }

                Tracer.SetMethodReturnValue(methodTrace, checkSuccess);
                return checkSuccess;
            }
        }

        /// <summary>
        /// Returns true only when the dictionary has entries and none of them is null, empty or
        /// whitespace. The first blank entry the enumeration reaches is reported by its key and
        /// ends the check. An empty dictionary returns false without a message.
        /// </summary>
        private bool CheckDictionaryForEmptyValues(Dictionary<string, string> checkDict)
        {
            using (var methodTrace = Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this, checkDict))
            {
                var checkSuccess = false;
                foreach (var keyValuePair in checkDict)
                {
                    // The whitespace test already covers null and empty values.
                    if (string.IsNullOrEmpty(keyValuePair.Value) || string.IsNullOrWhiteSpace(keyValuePair.Value))
                    {
                        MessageManager.Show(this, "DKO10006", keyValuePair.Key);
                        checkSuccess = false;
                        break;
                    }
                    checkSuccess = true;
                }

                Tracer.SetMethodReturnValue(methodTrace, checkSuccess);
                return checkSuccess;
            }
        }

        #endregion

        #endregion

        #region Interface implementation      

        /// <summary>
        /// The interface entry point to provide a dokumentekorb index mask.
        /// </summary>
        /// <param name="workspace"><see cref="IWorkspace"/> view container</param>
        /// <param name="dataQualityMessageListener">The listener added to the validation infrastructure.</param>
        /// <param name="initialIndexMaskBehaviorData">The index mask behavior configuration.</param>
        public override void ShowIndexMask(IWorkspace workspace, Framework.Messages.IListMessageListener dataQualityMessageListener, IndexMaskBehaviorData initialIndexMaskBehaviorData)
        {
            using (Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this))
            {
                using (var traceScope = new TraceScope(WorkflowModule.ShowCompanyMask, "Aufbau der Indexmaske für Kanzleien"))
                {
                    // The base receives the behaviour data field as it was before this call. The
                    // parameter is copied into that field only afterwards.
                    base.ShowIndexMask(workspace, dataQualityMessageListener, indexMaskBehaviorData);

                    this.dataQualityMessageListener = dataQualityMessageListener;

                    // A null parameter keeps the existing behaviour data.
                    if (initialIndexMaskBehaviorData != null)
                    {
                        indexMaskBehaviorData = initialIndexMaskBehaviorData;
                    }

                    // The factory builds the presentation for this provider. It becomes
                    // PresentationBase for the base class and is then registered as a rules-engine
                    // target.
                    indexMaskPresentation = IndexMaskFactory.GetInstance(this);
                    this.PresentationBase = indexMaskPresentation;

                    RulesEngine.AddTarget(indexMaskPresentation);
                    
                    // Re-filters the messages when MailAction changes, or when an empty property
                    // name signals that all properties changed. The lambda is never detached, so
                    // it stays attached as long as the presentation lives.
                    indexMaskPresentation.PropertyChanged += (sender, e) =>
                    {
                        if (e.PropertyName == "MailAction" ||
                            e.PropertyName == string.Empty)
                        {
                            RefreshMessageFilter();
                        }
                    };

                    var smartPartManager = Services.Get<ISmartPartManager>();
                    // Each smart part is named with a fresh Guid, so repeated calls add new parts
                    // instead of reusing one.
                    indexMaskSmartPart = smartPartManager.AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Dokumentekorb.Presentation.DokumentekorbIndexMaskView", this);
                    workspace.Show(indexMaskSmartPart);
                    // Publishes the presentation, the automation flag and VgsAvailable into shared
                    // state once the view is shown.
                    State["PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation"] = indexMaskPresentation;
                    State["PeldeRel.Dokumentekorb.Presentation.StateKey.IsAutomationEnabled"] = this.PresentationBase.DocTrayAutomationManager.IsAutomationEnabled;
                    State["PeldeRel.Dokumentekorb.Presentation.StateKey.VgsAvailable"] = indexMaskPresentation.VgsManager.IsVgsInstalled;

                    traceScope.Done();
                }
            }
        }

        /// <summary>
        /// After the base handling, checks whether the newly active document brings analyser data
        /// the mask does not show yet, and restores that data into the presentation if so. When
        /// both documents sit in containers, the first documents of their containers are compared;
        /// otherwise the documents themselves are. If either container's list is empty, there is
        /// nothing to compare and the method returns.
        /// </summary>
        protected override void ShowAnalyserData(ITrayDocument trayDocument)
        {
            base.ShowAnalyserData(trayDocument);

            ITrayDocument selectedDocumentInContainerContext = null;
            ITrayDocument posibleNewActiveDocumentInContainerContext = null;
            // Example: the selected document is the second of container C and trayDocument is the
            // third of C. Both map to C's first document, and HasNewAnalyserData compares that
            // document with itself.
            if ((this.SelectedDocument != null && this.SelectedDocument.Container != null && trayDocument != null && trayDocument.Container != null))
            {
                if (this.SelectedDocument.Container.Documents != null && this.SelectedDocument.Container.Documents.Count > 0 && trayDocument.Container.Documents != null && trayDocument.Container.Documents.Count > 0)
                {
                    selectedDocumentInContainerContext = this.SelectedDocument.Container.Documents[0];
                    posibleNewActiveDocumentInContainerContext = trayDocument.Container.Documents[0];
                }
            }
            else
            {
                // If only one side sits in a container, or neither does, the plain documents are
                // compared.
                selectedDocumentInContainerContext = this.SelectedDocument;
                posibleNewActiveDocumentInContainerContext = trayDocument;
            }

            if (posibleNewActiveDocumentInContainerContext == null)
                return;

            if (posibleNewActiveDocumentInContainerContext.HasNewAnalyserData(selectedDocumentInContainerContext))
            {
                this.indexMaskPresentation.RestoreAnalyzerData(posibleNewActiveDocumentInContainerContext.AnalyzerData);
            }
        }

        #region Archive-Actions

        /// <summary>
        /// Performs the save transaction on a list of documents which are currently shown with the dokumentekorb index mask.
        /// All document list elements, which belongs to a document container are changed by transformin the container type
        /// to data without physical document representations,add new valid documents or update existing into the container
        /// and remove unused documents from the document container.The container type is set to none, if there is only one document left.
        /// </summary>
        /// <param name="selectedDocuments">The list of documents which are saved with this transaction.</param>
        /// <returns>The list of all successfully saved documents.</returns>
        IList<ITrayDocument> ISingleSelectIndexMaskProvider.Archive(IList<ITrayDocument> selectedDocuments)
        {
            using (Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this))
            {
                using (var traceScope = new TraceScope(WorkflowModule.ArchiveDocument, "Dokumente archivieren"))
                {
                    // Filtering runs first. In record mode, ArchiveDocuments then filters again
                    // with RemoveInvalidDocuments against the current index data.
                    var availableDocuments = FilterDocumentAndContainerList(selectedDocuments);
                    var archivedDocuments = ArchiveDocuments(availableDocuments);
                    // The trace scope is marked done only on a normal return.
                    traceScope.Done();
                    return archivedDocuments;
                }
            }
        }

        #endregion

        void IIndexMaskProvider.ClearFields()
        {
            using (Tracer.TraceMethod(Level.Standard, Namespace.TraceCategory, this))
            {
                // never remove the following line first set the new message list and then reset the message panel 
                ClearOldValidationMessages();
                // Before ShowIndexMask the presentation is null, so only the validation messages
                // are cleared.
                if (indexMaskPresentation != null)
                    indexMaskPresentation.ClearFields();
            }
        }

        #endregion
    }
}
