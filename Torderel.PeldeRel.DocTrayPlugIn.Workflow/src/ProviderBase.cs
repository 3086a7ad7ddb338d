/*
 * Drives the indexing side of the document tray: showing index data for the selected document,
 * validating the index mask, and archiving documents that pass. Services are resolved lazily from
 * the work item's service collection and cached in private fields. Validation gathers results from
 * active presentation extenders, derived-class hooks and mandatory-field rule sets into one
 * collection. That collection is stored in work item State and shown through the data quality
 * message listener, and a blocking error stops archiving and moves focus to the first result.
 * Derived providers supply the actual archive call and may add further validation; event
 * subscriptions keep the behaviour data and the quality window in step with the rest of the
 * application.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using PeldeRel.Dokumentekorb.Public;
using PeldeRel.Dokumentekorb.Common;
using PeldeRel.Dokumentekorb.Data;

using Torderel.Framework.Messages;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.Events.Messages;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.Framework.Validation;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.PresentationModel;
using System.Collections;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceBus.Crosscut;
using Torderel.Framework.WorkItemModel;
using Torderel.ZUGFeRD.Interface.BusinessObjects;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.Framework.PresentationModel.ToolWindows;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    /// <summary>
    /// The base Provider class.
    /// </summary>
    public class ProviderBase : UIWorkItem
    {
        #region Fields
        /// <summary>
        /// Each field caches a service resolved on first access by the matching property below, so
        /// it stays null until that property is read.
        /// </summary>
        private IValidationManager validationManager;
        private IWorkspace workspace;
        private ISaperionAccessController saperionAccessController;
        private IMessageManager messageManager;
        private IDocTrayViewerManager docTrayViewerManager;
        private IPeaManager peaManager;
        private IDocTrayAutomationManager docTrayAutomationManager;
        private IBenchmarkTraceService benchmarkTraceService;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the presentation base.
        /// </summary>
        /// <value>The presentation base.</value>
        protected PresentationBase PresentationBase
        {
            // Null until a derived provider assigns it. ShowIndex returns early while it is null,
            // whereas SaveOnClose, RemoveInvalidDocuments and ShowIndex's document paths read
            // through it directly.
            get;
            set;
        }

        /// <summary>
        /// Gets the validation manager.
        /// </summary>
        /// <value>The validation manager.</value>
        protected IValidationManager ValidationManager
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this))
                {
                    // The null-coalescing assignment resolves the service only on the first call
                    // and returns the cached instance afterwards, recording the result in the
                    // method trace.
                    var result = validationManager ?? (validationManager = Services.Get<IValidationManager>());
                    Tracer.SetMethodReturnValue(trace, result);
                    return result;
                }
            }
        }

        /// <summary>
        /// Gets the workspace.
        /// </summary>
        /// <value>The workspace.</value>
        protected IWorkspace Workspace
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this))
                {
                    // Unlike the other getters, this one queries the root work item again on every
                    // call while Services is set, taking the first IShellWorkspace found. When
                    // Services is null, the last value found is returned, which is null if none
                    // was ever found.
                    if (this.Services != null)
                    {
                        this.workspace = this.RootWorkItem.Workspaces.FindByType<IShellWorkspace>().FirstOrDefault();
                    }

                    Tracer.SetMethodReturnValue(trace, this.workspace);
                    return this.workspace;
                }
            }
        }

        /// <summary>
        /// Only this class can assign it through the private setter. DoValidationAndArchiveDocument
        /// makes it visible whenever validation produced any result, and a null window is skipped.
        /// </summary>
        protected IToolWindow ToolWindowDataQuality { get; private set; }
        #endregion

        #region Internal properties
        #region SaperionAccessController
        /// <summary>
        /// Gets the saperion access controller.
        /// </summary>
        /// <value>The saperion access controller.</value>
        internal ISaperionAccessController SaperionAccessController
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this))
                {
                    // Resolved once and cached, with the returned instance written to the trace.
                    var result = saperionAccessController ?? (saperionAccessController = Services.Get<ISaperionAccessController>());
                    Tracer.SetMethodReturnValue(trace, result);
                    return result;
                }
            }
        }
        #endregion

        #region MessageManager
        /// <summary>
        /// Gets the message manager.
        /// </summary>
        /// <value>The message manager.</value>
        internal IMessageManager MessageManager
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this))
                {
                    // Resolved once and cached. OnShowMessageObjectQualityWindow uses it to turn a
                    // message id into a message object.
                    var result = messageManager ?? (messageManager = Services.Get<IMessageManager>());
                    Tracer.SetMethodReturnValue(trace, result);
                    return result;
                }
            }
        }
        #endregion

        #region DocTrayViewerManager
        /// <summary>
        /// Gets the document tray viewer manager.
        /// </summary>
        /// <value>The document tray viewer manager.</value>
        protected IDocTrayViewerManager DocTrayViewerManager
        {
            get
            {
                // Uses the Get overload with a boolean argument and no tracing. The instance is
                // cached after the first call.
                return docTrayViewerManager ?? (docTrayViewerManager = Services.Get<IDocTrayViewerManager>(true));
            }
        }
        #endregion

        #region PeaManager
        /// <summary>
        /// Gets the pea manager.
        /// </summary>
        /// <value>The pea manager.</value>
        protected IPeaManager PeaManager
        {
            get
            {
                return peaManager ?? (peaManager = Services.Get<IPeaManager>(true));
            }
        }
        #endregion

        #region DocTrayAutomationManager
        /// <summary>
        /// Gets the document tray automation manager.
        /// </summary>
        /// <value>The document tray automation manager.</value>
        protected IDocTrayAutomationManager DocTrayAutomationManager
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this))
                {
                    // Same lazy pattern as the other traced getters: the service is fetched on
                    // first use and the cached field is returned from then on.
                    var result = docTrayAutomationManager ?? (docTrayAutomationManager = Services.Get<IDocTrayAutomationManager>());
                    Tracer.SetMethodReturnValue(trace, result);
                    return result;
                }
            }
        }
        #endregion

        #region BenchmarkTraceService
        /// <summary>
        /// Gets the benchmark trace service.
        /// </summary>
        /// <value>
        /// The benchmark trace service.
        /// </value>
        protected IBenchmarkTraceService BenchmarkTraceService
        {
            get
            {
                // Cached like the other services. RemoveInvalidDocuments wraps its work in a trace
                // scope from this service.
                return benchmarkTraceService ?? (benchmarkTraceService = Services.Get<IBenchmarkTraceService>(true));
            }
        }
        #endregion
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the archive status.
        /// </summary>
        /// <value>The archive status.</value>
        public bool ArchiveStatus
        {
            get
            {
              // Depends only on whether a document is selected. It does not check whether the
              // index data is complete or valid.
              return !(this.SelectedDocument == null);
            }
        }

        /// <summary>
        /// Gets the clear fields status.
        /// </summary>
        /// <value>The clear fields status.</value>
        public bool ClearFieldsStatus
        {
            get
            {
              // Follows the same rule as ArchiveStatus: true exactly when SelectedDocument is
              // non-null.
              return !(this.SelectedDocument == null);
            }
        }
        #endregion

        /// <summary>
        /// The SelectedDocument.
        /// </summary>
        protected ITrayDocument SelectedDocument;
        /// <summary>
        /// Receives every data quality message shown by this provider. While it is null,
        /// ShowMessageObject, ClearOldValidationMessages and OnRemoveMessagesInQualityWindow do
        /// nothing, and DataQualityMessageGoTo accepts links from any sender.
        /// </summary>
        protected IListMessageListener dataQualityMessageListener;

        /// <summary>
        /// <para>Die IndexMaskBehaviorData beschreiben das Verhalten des Pluginfenster-Index-Teils.</para>
        /// <para>Sie werden bei Änderung über OnIndexMaskBehaviorDataChanged aktualisiert.</para>
        /// </summary>
        protected IndexMaskBehaviorData indexMaskBehaviorData;

        #region ShowIndexMask
        /// <summary>
        /// <para>Öffnet das Indexfenster des Pluginprovider.</para>
        /// </summary>
        /// <param name="workspace">Der jeweilige Workspace, der nutzerseitig die Indexmaske anzeigt.</param>
        /// <param name="dataQualityMessageListener">Die MessageListener für die Datenqualitätsnachrichten.</param>
        /// <param name="initialIndexMaskBehaviorData">Die initial setzbaren Daten eines IndexMaskBehaviorData Objektes.</param>
        public virtual void ShowIndexMask(IWorkspace workspace, IListMessageListener dataQualityMessageListener, IndexMaskBehaviorData initialIndexMaskBehaviorData)
        {
            // Creates a LogInAsyncWorkItem as a child of this work item's WorkItems collection and
            // starts it at once.
            var logInWorkItem = this.WorkItems.AddNew<LogInAsyncWorkItem>();
            logInWorkItem.Run();
        }
        #endregion

        #region ShowIndex method
        /// <summary>
        /// <para>Zeigt die Indexdaten des Dokuments an.</para>
        /// </summary>
        /// <param name="document">Das zu verarbeitende Dokument.</param>
        public virtual void ShowIndex(ITrayDocument document)
        {
            using (var trace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this))
            {
                using (var traceScope = new TraceScope(Interface.CommonComponent.WorkflowModule.ShowIndex, "Indexdaten anzeigen"))
                {
                    // Without a presentation there is nothing to display. Returning here also
                    // leaves SelectedDocument unchanged, so the next call still compares against
                    // the earlier selection.
                    if (PresentationBase == null)
                    {
                        return;
                    }

                    // A different document or container counts as a new selection. Messages from
                    // the previous document are cleared before the presentation reloads, and
                    // indexMaskBehaviorData must already be set (see
                    // OnIndexMaskBehaviorDataChanged) because its TransferIndexData flag is read
                    // here.
                    if (document != null && !document.IsSameDocumentOrContainer(this.SelectedDocument))
                    {
                        this.ClearOldValidationMessages();
                        PresentationBase.SelectDocument(document, indexMaskBehaviorData.TransferIndexData);
                    }
                    else if (document == null)
                    {
                        // A null document deselects: the presentation is told to select nothing,
                        // using the same TransferIndexData flag.
                        PresentationBase.SelectDocument(null, indexMaskBehaviorData.TransferIndexData);
                    }
                    else
                    {
                        // File changed
                        PresentationBase.Document = document;
                        // Reached when the document is the same as, or shares a container with,
                        // the current selection. Only the presentation's Document reference is
                        // swapped and the analyser data refreshed, so the loaded index data and
                        // validation messages stay in place.
                        ShowAnalyserData(document);
                    }

                    // Updated only after the presentation has been told, so that the
                    // IsSameDocumentOrContainer check above always compares against the previous
                    // selection.
                    this.SelectedDocument = document;

                    traceScope.Done();
                }
            }
        }
        #endregion

        #region SaveOnClose

        /// <summary>
        /// Speichern und Übergabe an DocTray
        /// </summary>
        /// <returns>
        /// IList of <see cref="ITrayDocument">ITrayDocuments</see> the list containing the selected document,
        /// or an empty list if no document is selected
        ///   </returns>
        public virtual IList<ITrayDocument> SaveOnClose()
        {
            using (var trace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this))
            {
                var document = this.SelectedDocument;

                if (document != null)
                {
                    // Index data is written back only when the presentation reports a change. A
                    // document inside a container stores its index data on the container, so all
                    // documents of that container share one serialized value.
                    if (this.PresentationBase.IndexDataChanged)
                    {
                        // The two checks are mutually exclusive: a standalone document gets the
                        // data on itself, and a contained one gets it on its container.
                        // StoreIndexData is therefore called exactly once.
                        if (document.Container == null)
                        {
                            document.IndexData = this.PresentationBase.StoreIndexData();
                        }

                        if (document.Container != null)
                        {
                            document.Container.IndexData = this.PresentationBase.StoreIndexData();
                        }
                    }

                    // The selected document is returned whether or not anything was saved. The
                    // list is empty only when no document is selected.
                    return new List<ITrayDocument> { document };
                }

                return new List<ITrayDocument>();
            }
        }
        #endregion

        #region FilterDocumentAndContainerList method
        /// <summary>
        /// <para>Gibt die gefilterte Liste mit Dokumenten zurück. Dabei werden Container, die mehrfach angesteuert werden, berücksichtigt.
        /// Für jeden Container wird nur dessen erstes Dokument zurückgegeben.</para>
        /// </summary>
        /// <param name="selectedDocuments">Liste mit vollen Dokumenten/Containern.</param>
        /// <returns></returns>
        protected IList<ITrayDocument> FilterDocumentAndContainerList(IList<ITrayDocument> selectedDocuments)
        {
            // Both lists are built fresh per call. filteredContainers only records which
            // containers were already represented and is never returned.
            IList<ITrayDocument> filteredDocuments = new List<ITrayDocument>();
            IList<ITrayContainer> filteredContainers = new List<ITrayContainer>();

            try
            {
                if (selectedDocuments != null)
                {
                    foreach (ITrayDocument item in selectedDocuments)
                    {
                        if (item.Container != null)
                        {
                            // Containers are matched by Id, not by reference. Example: input A1,
                            // A2 (container A), B (standalone), A3 gives [first document of A, B],
                            // because A2 and A3 find A already recorded.
                            ITrayContainer tmpTrachContainer = filteredContainers.FirstOrDefault(s => s.Id == item.Container.Id);

                            if (tmpTrachContainer == null)
                            {
                                filteredContainers.Add(item.Container);
                                // The container's first document stands in for the whole
                                // container, even when the selected item was a later one. Calling
                                // First on a container with no documents throws, which the catch
                                // below turns into an empty result for the entire call.
                                if (item.Container.Documents.First() != null)
                                {
                                    filteredDocuments.Add(item.Container.Documents.First());
                                }
                            }
                        }
                        else if (item.Container == null)
                        {
                            filteredDocuments.Add(item);
                        }
                    }

                    // Standalone documents keep their input order, and each container appears at
                    // the position of its first selected member.
                    return filteredDocuments;
                }
                else
                {
                    // A null input yields an empty list rather than null.
                    return filteredDocuments;
                }
            }
            catch (Exception exc)
            {
                // Any exception is logged and both lists are cleared, so the caller receives an
                // empty list instead of a partly filtered one.
                Tracer.Error(Namespace.TraceCategory, exc);
                filteredContainers.Clear();
                filteredDocuments.Clear();
                return filteredDocuments;
            }
        }
        #endregion

        #region DoValidationAndArchiveDocument Method
        /// <summary>
        /// Macht die Validierung der Indexmaske. Bei gefundenen Fehler werden die Fehler angezeigt.
        /// Bei Erfolg wird das Dokument entsprechend der Indexdaten archiviert.
        /// </summary>
        /// <param name="document">Das zu archivierende Dokument.</param>
        /// <param name="presentation">Die Präsentation der Indexmaske.</param>
        /// <param name="maskPart">Der aktuelle Teil der IndexMaske (Zuständigkeitsbereich).</param>
        /// <param name="validationRuleSet">Das Regelwerk für die Validierung, das verwendet wird.</param>
        protected bool DoValidationAndArchiveDocument(ITrayDocument document, PresentationBase presentation, string maskPart, string validationRuleSet)
        {
            using (var trace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this))
            {
                // Clearing first removes messages and the stored State entry from any earlier run,
                // so only this run's results are shown.
                this.ClearOldValidationMessages();

                var mandatoryThemes = new List<string>();
                // The mask configuration manager is looked up on every call and not cached.
                var maskConfigurationManager = Services.Get<IMaskConfigurationManager>();

                //Listener zur Anzeige der Plausibilitäten initialisieren
                IValidationResultCollection resultCollection = this.ValidationManager.CreateNewValidationResultCollection();

                // A null configuration for this mask part and form key leaves mandatoryThemes
                // empty, so no mandatory-field validation runs.
                var fieldsConfiguration = maskConfigurationManager.GetConfiguration(maskPart, presentation.IndexDataFormConfigurationKey);

                if (fieldsConfiguration != null)
                {
                    // The mandatory control names depend on the presentation's
                    // ConfirmConfigurationValue as well as the field configuration.
                    mandatoryThemes.AddRange(maskConfigurationManager.GetMandatoryControls(fieldsConfiguration, presentation.ConfirmConfigurationValue));
                }

                // validate indexmask dataqualitymessages
                foreach (var presentationExtender in presentation.GetActiveExtenders<IIndexMaskPresentationExtender>())
                {
                    // Active extenders validate first, so their results come first in the
                    // collection and are the candidates for GoToFirstValidationentry.
                    resultCollection.AddRange(presentationExtender.Validate());
                }

                // validate operation to validate pflichtfelder
                IValidationInformation validationInformation = ValidationManager.ValidationInformation[validationRuleSet];

                // Validation extenders
                this.CallValidationExtenders(resultCollection);

                // Only mandatory names that the chosen rule set defines as rulesets are validated.
                // Names without a ruleset are dropped silently and produce no message.
                var mandatoryActivatedByPeaManager = mandatoryThemes
                    .Where(
                        mandatoryItem =>
                        validationInformation.Rulesets.ContainsKey(mandatoryItem));

                // Deferred LINQ: ValidationManager.Validate runs for each mandatory name only when
                // the foreach below enumerates the sequence.
                var mandatoryValidationResults = mandatoryActivatedByPeaManager
                    .Select(
                        mandatoryItem =>
                        ValidationManager.Validate(
                            presentation,
                            new ValidationParameters(mandatoryItem)));

                // Flattens the per-name result collections into one sequence of individual
                // results, in mandatory-name order.
                var osdMissing =
                    mandatoryValidationResults.SelectMany(
                        validationResults => validationResults,
                        (validationResults, result)
                            => result);

                foreach (var result in osdMissing)
                {
                    // Results with these two message ids are never added from the mandatory
                    // validation. Extender and CallValidationExtenders results are not filtered
                    // this way.
                    if (result.MessageId != "DKO10038" && result.MessageId != "DKO10037")
                    {
                        resultCollection.Add(result);
                    }
                }

                // show data quality messages
                if (resultCollection.Count > 0)
                {
                    // put results into state to show in a supploemental way
                    State["PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults"] = resultCollection;

                    // Returns true only if some result is bound to a control and maps to severity
                    // "Error". Warnings alone, or results with no binding, let archiving continue.
                    var hasErrors = this.ShowDataQualityMessages(resultCollection);

                    // The quality window opens whenever there are results, including warnings that
                    // do not block archiving.
                    if (ToolWindowDataQuality != null)
                    {
                        ToolWindowDataQuality.Visible = true;
                    }

                    // On a blocking error the wait cursor is turned off and focus moves to the
                    // first result. The method returns false before anything is saved or archived.
                    if (hasErrors)
                    {
                        // navigate to first failure
                        Interface.Common.HourGlassWaitCursor.Enabled = false;
                        GoToFirstValidationentry(resultCollection);

                        Tracer.SetMethodReturnValue(trace, false);
                        return false;
                    }
                }

                try
                {
                    // This checks the content flag of the currently selected document. When it is
                    // set, ViewerSaveFile is raised synchronously so the viewer can save pending
                    // changes before archiving.
                    if (this.SelectedDocument.IsContentDirty)
                    {
                        this.FireViewerSaveFile();
                    }

                    // Archivieren
                    var archivedDocumentGuid = this.ArchiveDocumentToDms(document);

                    // A null id means nothing was archived. The base ArchiveDocumentToDms always
                    // returns null, so a provider that does not override it always ends up here
                    // with false.
                    if (archivedDocumentGuid != null)
                    {
                        // For this one configuration key the extenders' Save step is skipped and
                        // success is reported as soon as archiving returns an id.
                        if (presentation.IndexDataFormConfigurationKey != "47E48599-644A-4518-AE8A-1D7A999B9FC5")
                        {
                            // post handling indexmask extensions
                            var ret = presentation.GetActiveExtenders<IIndexMaskPresentationExtender>().Aggregate(true, (current, presentationExtender) => current & presentationExtender.Save((Guid)archivedDocumentGuid));
                            // The aggregate uses the non-short-circuit & operator, so every active
                            // extender's Save runs with the archived id even after one has failed.
                            // The result is true only if all return true; for example, true,
                            // false, true gives false.
                            Tracer.SetMethodReturnValue(trace, ret);
                            return ret;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(trace, true);
                            return true;
                        }
                    }
                    else
                    {
                        Tracer.SetMethodReturnValue(trace, false);
                        return false;
                    }
                }
                catch (Exception exc)
                {
                    // Exceptions from the viewer save, the archiving or the extenders are logged
                    // and rethrown, so the caller must handle them.
                    Tracer.Error(Namespace.TraceCategory, exc);
                    throw;
                }
            }
        }
        #endregion

        #region CallValidationExtenders method
        /// <summary>
        /// <para>Ermöglicht abgeleiteten Klassen, der Collection weitere Validierungsergebnisse hinzuzufügen.</para>
        /// </summary>
        /// <param name="resultCollection">Die IValidationResultCollection aka Plausibilisierungsrückgabe der IndexMaske.</param>
        protected virtual void CallValidationExtenders(IValidationResultCollection resultCollection)
        {
        }
        #endregion

        #region Protected methods
        #region GetDocumentname method
        /// <summary>
        /// Gets the name of the document.
        /// </summary>
        /// <returns></returns>
        protected string GetDocumentName()
        {
            using (var trace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this))
            {
                if (this.SelectedDocument != null)
                {
                    // Inside a container the container's name is reported, matching where
                    // SaveOnClose stores index data.
                    var filename = this.SelectedDocument.Container == null ?
                            this.SelectedDocument.Name
                            : this.SelectedDocument.Container.Name;                    

                    Tracer.SetMethodReturnValue(trace, filename);
                    return filename;
                }

                // An empty string, not null, signals that no document is selected.
                Tracer.SetMethodReturnValue(trace, string.Empty);
                return string.Empty;
            }
        }
        #endregion

        /// <summary>
        /// Builds the file list to Archive.
        /// </summary>
        protected List<string> BuildFileList(ITrayDocument currentDocument)
        {
            using (var trace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this))
            {
                try
                {
                    var fileList = new List<string>();

                    if (currentDocument != null)
                    {
                        if (currentDocument.Container == null)
                        {
                            // A standalone document contributes the path of its cached local file.
                            fileList.Add(currentDocument.GetCachedFile().FilePath);
                        }
                        else if (currentDocument.Container.Documents.Count > 0)
                        {
                            // A contained document contributes the cached file path of every
                            // document in its container, in container order. An empty container or
                            // a null document gives an empty list.
                            fileList.AddRange(
                                 currentDocument.Container.Documents.Select(doc => doc.GetCachedFile())
                                .Select(tempFile => tempFile.FilePath));
                        }
                    }

                    Tracer.SetMethodReturnValue(trace, fileList);
                    return fileList;
                }
                catch (Exception exc)
                {
                    // Failures such as a file that cannot be cached are logged and rethrown
                    // unchanged.
                    Tracer.Error(Namespace.TraceCategory, exc);
                    throw;
                }
            }
        }
        #endregion

        #region LoadIndexMaskExtensionPlugIns method
        /// <summary>
        /// <para>Läd automatisch definierte Plugins in den PlugInManager.</para>
        /// </summary>
        /// <param name="plugInCategory">Die PlugIn-Kategorie (String), für die alle IPlugInCategoryInfo-Objekte
        /// definiert sind und für die der PlugIn-Manager initialisiert werden soll.</param>
        protected void LoadIndexMaskExtensionPlugIns(string plugInCategory)
        {
            // If the configuration has no entry for the category, the method returns before
            // touching the plug-in manager, so ActivatePlugIns is not called either.
            var configurationManager = Services.Get<IConfigurationManager>();
            PlugInCategoryInfoCollection plugInCategoryInfos;

            if (!configurationManager.TryRead(out plugInCategoryInfos, plugInCategory))
            {
                return;
            }

            var plugInManager = Services.Get<IPlugInManager>();
            // Plug-ins already loaded are skipped, so repeated calls with the same category load
            // nothing twice but still reactivate.
            foreach (var plugInCategoryInfo in plugInCategoryInfos.Where(plugInCategoryInfo => !plugInManager.IsPlugInLoaded(plugInCategoryInfo.PlugInRef)))
            {
                Tracer.Information(Namespace.TraceCategory, "Plugin found for plugincategory {0}: {1}", plugInCategory, plugInCategoryInfo.PlugInRef);
                plugInManager.LoadPlugIn(plugInCategoryInfo.PlugInRef);
            }

            // activate plug-ins
            plugInManager.ActivatePlugIns();
        }
        #endregion

        #region ViewerSaveFile event
        /// <summary>
        /// Occurs when the viewer should save the file.
        /// </summary>
        [EventPublication("PeldeRel.Dokumentekorb.EventKey.ViewerSaveFile", PublicationScope.Global)]
        public event EventHandler<EventArgs> ViewerSaveFile;

        /// <summary>
        /// Fires the viewer save file event.
        /// </summary>
        private void FireViewerSaveFile()
        {
            using (var trace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this))
            {
                // Copying the delegate to a local first means a subscriber removed between the
                // null check and the call cannot cause a null invocation.
                var handler = this.ViewerSaveFile;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }
        #endregion

        #region Private Methods
        #region ArchiveDocumentToDms method
        /// <summary>
        /// Archiviert das Dokument im DMS und gibt die ID zurück.
        /// </summary>
        /// <param name="selectedDocument">Das Dokument bzw. UserObject, das archiviert werden soll.</param>
        /// <returns></returns>
        protected virtual Guid? ArchiveDocumentToDms(ITrayDocument selectedDocument)
        {
            // The base implementation archives nothing and returns null, which makes
            // DoValidationAndArchiveDocument return false. Derived providers override it to
            // archive and return the new id.
            return null;
        }

        /// <summary>
        /// Archives the documents.
        /// </summary>
        /// <param name="selectedDocuments">The selected documents.</param>
        /// <returns>Liste der noch übrigen nicht archivierten Dokumente.</returns>
        protected virtual IList<ITrayDocument> ArchiveDocuments(IList<ITrayDocument> selectedDocuments)
        {
            // The base implementation returns null, not an empty list. Overrides return the
            // documents that remain unarchived.
            return null;
        }

        /// <summary>
        /// Removes the invalid documents.
        /// </summary>
        /// <param name="selectedDocuments">The selected documents.</param>
        /// <returns>Liste mit den validen Dokumente.</returns>
        protected IList<ITrayDocument> RemoveInvalidDocuments(IList<ITrayDocument> selectedDocuments, string generalIndexData)
        {
            // Builds one template dictionary from the general index data, decides for each
            // document whether it may go ahead, and writes the template, with a per-document note,
            // into every accepted document.
            var result = new List<ITrayDocument>();

            using (BenchmarkTraceService.TraceScope("RemoveInvalidDocuments (Count of selected documents: {0}", selectedDocuments.Count))
            {
                var serializedIndexData = this.PresentationBase.DeserializeIndexData(generalIndexData);
                // ToDictionary turns the serialized items into a mutable key/value map. This map
                // is reused and modified for every document in the loop.
                var currentProcessingIndexData = serializedIndexData.IndexDataItems.ToDictionary(indexDataItem => indexDataItem.Key, indexDataItem => indexDataItem.Value);

                var currentProcessingNote = string.Empty;

                // The general note is kept only when the general data is not flagged as an
                // e-invoice (case-insensitive "true"). Otherwise every document starts with an
                // empty note.
                if (!currentProcessingIndexData.ContainsKey("IndexMask.IsZugferdInvoice") || currentProcessingIndexData["IndexMask.IsZugferdInvoice"].ToLower() != "true")
                {
                    currentProcessingNote = currentProcessingIndexData["IndexMask.Note"];
                }

                foreach (var document in selectedDocuments)
                {
                    var indexDataString = document.Container != null ? document.Container.IndexData : document.IndexData;
                    bool allowToContinue = false;

                    // Reset for each document, so a note taken from one document's own data is not
                    // carried over to the next.
                    currentProcessingIndexData["IndexMask.Note"] = currentProcessingNote;

                    //Dokumente mit Indexdaten
                    if (!String.IsNullOrWhiteSpace(indexDataString))
                    {
                        var deserializedIndexData = this.PresentationBase.DeserializeIndexData(indexDataString);
                        var deserializedIndexDataItems = deserializedIndexData.IndexDataItems.ToDictionary(indexDataItem => indexDataItem.Key, indexDataItem => indexDataItem.Value);

                        // A document whose own index data is flagged as an e-invoice is accepted
                        // only if its client is "0" or equals the general client, and it then
                        // keeps its own note. A mismatching client rejects it.
                        if (deserializedIndexDataItems.ContainsKey("IndexMask.IsZugferdInvoice") && deserializedIndexDataItems["IndexMask.IsZugferdInvoice"].ToLower() == "true")
                        {
                            if (deserializedIndexDataItems["IndexMask.Client"] == "0" || currentProcessingIndexData["IndexMask.Client"] == deserializedIndexDataItems["IndexMask.Client"])
                            {
                                allowToContinue = true;
                                currentProcessingIndexData["IndexMask.Note"] = deserializedIndexDataItems["IndexMask.Note"];
                            }
                        }
                        else
                        {
                            // Documents with ordinary, unflagged index data are always accepted
                            // and receive the general values.
                            allowToContinue = true;
                        }
                    }
                    else
                    {
                        //ZuGFeRD Dokumente ohne Indexdaten
                        var resultsZugferd = this.PresentationBase.GetZUGFeRDResult(document);

                        // Documents without index data are checked against the presentation's
                        // e-invoice analysis. A null analysis means this is not such a document,
                        // and it is accepted.
                        if (resultsZugferd != null)
                        {
                            // Takes the first Company among the analysis results, or null if there
                            // is none.
                            var company = resultsZugferd.Results.Cast<Result>().Where(obj => obj is Torderel.ZUGFeRD.Interface.BusinessObjects.Company).Select(obj => obj as Torderel.ZUGFeRD.Interface.BusinessObjects.Company).FirstOrDefault();

                            // Accepted when no company was found or its number, formatted with the
                            // invariant culture, equals the general client. For example, company
                            // number 12 matches client "12" but not "012". The note is then built
                            // from the analysis.
                            if (company == null || company.Number.ToString(CultureInfo.InvariantCulture) == currentProcessingIndexData["IndexMask.Client"])
                            {
                                currentProcessingIndexData["IndexMask.Note"] = this.PresentationBase.GetNoteByZUGFeRDInformation(resultsZugferd);
                                allowToContinue = true;
                            }
                        }
                        else
                        {
                            allowToContinue = true;
                        }
                    }

                    if (allowToContinue)
                    {
                        // Every accepted document receives the shared template with only the note
                        // varying. Its previous index data, or its container's, is replaced, not
                        // merged.
                        var indexDataToSave = this.PresentationBase.GetSerializedIndexDataFromDictionary(currentProcessingIndexData);

                        if (document.Container != null)
                        {
                            document.Container.IndexData = indexDataToSave;
                        }
                        else
                        {
                            document.IndexData = indexDataToSave;
                        }

                        // Rejected documents are left out of the result and their index data is
                        // not modified.
                        result.Add(document);
                    }
                }
            }

            return result;
        }
        #endregion

        #region ClearOldValidationMessages method
        /// <summary>
        /// Removes all validation messages from datamessagelist with validationmessageorigin.
        /// </summary>
        protected void ClearOldValidationMessages()
        {
            using (var trace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this))
            {
                // Without a listener or message list the method returns early, and the stored
                // validation results in State are also left as they are.
                if (this.dataQualityMessageListener == null || this.dataQualityMessageListener.Messages == null)
                {
                    return;
                }

                // Clearing the State entry stops OnShowValidationResultsInQualityWindow from
                // showing results of an earlier validation.
                State["PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults"] = null;
                try
                {
                    // Exceptions from clearing the list are logged and swallowed, so callers such
                    // as ShowIndex continue regardless.
                    this.dataQualityMessageListener.Messages.Clear();
                }
                catch (Exception exc)
                {
                    Tracer.Error(Namespace.TraceCategory, exc);
                }
            }
        }
        #endregion

        /// <summary>
        /// Shows the analyser data.
        /// </summary>
        protected virtual void ShowAnalyserData(ITrayDocument document)
        {
        }

        #region ShowDataQualityMessages method
        /// <summary>
        /// Shows the data quality messages.
        /// </summary>
        /// <param name="validationResults">List of validation messages</param>
        private bool ShowDataQualityMessages(ICollection<IValidationResult> validationResults)
        {
            using (var trace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this, validationResults))
            {
                // Accumulates whether any shown message has severity "Error". This decides in
                // DoValidationAndArchiveDocument whether archiving is blocked.
                bool hasResult = false;

                // A null or empty collection shows nothing and reports no error, which is what
                // OnShowValidationResultsInQualityWindow gets after State was cleared.
                if (validationResults == null || validationResults.Count <= 0)
                {
                    Tracer.SetMethodReturnValue(trace, false);
                    return false;
                }

                foreach (var result in validationResults)
                {
                    // Results with sub-results are not shown themselves. Their children are
                    // processed recursively, and any child error marks the whole result as an
                    // error.
                    if (result.SubResults.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(result.ValidationItemName) && result.ValidationItemName.Equals("IEnumerable"))
                        {
                            hasResult |= this.ShowDataQualityMessages(result.SubResults);
                        }
                        else
                        {
                            hasResult |= this.ShowDataQualityMessages(result.SubResults);
                        }
                    }
                    else
                    {
                        // Leaf results are matched to a data binding by searching the shell main
                        // window's control tree, which assumes the workspace is an
                        // IShellWorkspace.
                        var shellWorkspace = (IShellWorkspace)this.Workspace;
                        var shell = shellWorkspace.MainWindow.PlatformObject as System.Windows.Forms.Control;
                        var resultBinding = Common.Utilities.FindBinding(shell, result);

                        // A result with no matching binding is neither shown nor counted as an
                        // error.
                        if (resultBinding != null)
                        {
                            var presentationKey = string.Empty;
                            var resourceDictionaryKey = string.Empty;

                            // check if IPresentationProvider available and presentation-info available
                            var provider = Common.Utilities.FindPresentationProvider(resultBinding.Control);
                            // A presentation provider, if found for the bound control, supplies
                            // the keys used to look up a readable caption.
                            if (provider != null)
                            {
                                presentationKey = provider.GetPresentationKey(resultBinding.Control);
                                resourceDictionaryKey = provider.GetPresentationResourceDictionaryKey(resultBinding.Control);
                            }

                            var name = string.Empty;
                            if (!string.IsNullOrEmpty(presentationKey))
                            {
                                // The caption resource key is the presentation key plus "_Text",
                                // for example "Amount" becomes "Amount_Text". With a resource
                                // dictionary key the fallback lookup is used, otherwise the plain
                                // Get.
                                name = !string.IsNullOrEmpty(resourceDictionaryKey) ?
                                    Services.Get<IResourceDataManager>().GetUsingFallback<string>(presentationKey + "_Text", resourceDictionaryKey) :
                                    Services.Get<IResourceDataManager>().Get<string>(presentationKey + "_Text");
                            }

                            if (string.IsNullOrEmpty(name))
                            {
                                // With no presentation key or no resource text, the binding member
                                // name becomes the caption.
                                name = resultBinding.BindingMemberInfo.BindingMember;
                            }

                            var messageObject = Services.Get<IValidationMessageMapper>().ConvertToMessageObject(result);

                            this.ShowMessageObject(messageObject, name);

                            // Only the exact severity string "Error" counts, and once true the
                            // flag stays true for the rest of the loop.
                            hasResult = hasResult || messageObject.Severity == "Error";
                        }
                    }
                }

                Tracer.SetMethodReturnValue(trace, hasResult);
                return hasResult;
            }
        }

        public void ShowMessageObject(IMessageObject messageObject, string caption)
        {
            if (this.dataQualityMessageListener == null)
            {
                return;
            }

            if (messageObject == null)
            {
                return;
            }

            // The verbatim strings match the literal two-character sequence backslash-n (followed
            // by a space) and backslash-r, not real newline characters, and replace them in the
            // message text.
            messageObject.Text = messageObject.Text.Replace(@"\n ", " ");
            messageObject.Text = messageObject.Text.Replace(@"\r", string.Empty);

            // Messages whose text contains the "$$$link" marker have their related object removed
            // before display.
            if (messageObject.Text.Contains("$$$link"))
            {
                messageObject.RelatedObject = null;
            }

            // The caption is the resolved field name, or empty when the message is not tied to a
            // field.
            this.dataQualityMessageListener.Show(messageObject, caption);
        }
        #endregion

        #region GoToFirstValidationentry

        /// <summary>
        /// Goes to first validationentry.
        /// </summary>
        /// <param name="validationResults">The validation results.</param>
        private void GoToFirstValidationentry(IValidationResultCollection validationResults)
        {
            // Guards against a null collection before reading the first entry.
            if (validationResults == null || validationResults.Count < 0)
            {
                return;
            }

            // Focus goes to the first result in collection order, which is an extender result
            // whenever an extender reported anything.
            var resultBinding = validationResults.FirstOrDefault();

            if (resultBinding != null)
            {
                // The active smart part is passed as the root control, and activation of the
                // matching control runs asynchronously.
                Common.Utilities.ActivateControlByValidationResultAsync(Workspace.ActiveSmartPart as System.Windows.Forms.Control, resultBinding);
            }
        }
        #endregion

        #region OnMessageObjectResolverRequested method
        /// <summary>
        /// Aktiviert das zur angeklickten DataQuality-Meldung gehörende Steuerelement.
        /// </summary>
        /// <param name="sender">Das Objekt, das die Anforderung verursacht hat.</param>
        /// <param name="e">Die Ereignisdaten mit dem angeklickten MessageObject.</param>
        [OnLinkExecuteRequest]
        public void DataQualityMessageGoTo(Object sender, LinkExecuteRequestEventArgs e)
        {
            using (var trace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this, sender, e))
            {
                // Link requests from any other listener are ignored, so several providers can
                // share the event without reacting to each other's messages.
                if (this.dataQualityMessageListener != null && !this.dataQualityMessageListener.Equals(sender))
                {
                    return;
                }

                // Only messages whose Context is a validation result can navigate; all other
                // messages do nothing when clicked.
                var validationResult = e.MessageObject.Context as IValidationResult;
                if (validationResult != null)
                {
                    Common.Utilities.ActivateControlByValidationResultAsync(Workspace.ActiveSmartPart as System.Windows.Forms.Control, validationResult);
                }
            }
        }
        #endregion

        #region EventHandler
        /// <summary>
        /// Called when [index mask behavior data changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="IndexMaskBehaviorDataChangedEventArgs"/> instance containing the event data.</param>
        [EventSubscription("PeldeRel.Dokumentekorb.DocTrayGlobals.EventKey.IndexMaskBehaviorDataChanged", ThreadOption.UserInterface)]
        public void OnIndexMaskBehaviorDataChanged(object sender, IndexMaskBehaviorDataChangedEventArgs e)
        {
            // A null event or null new data keeps the previous behaviour data, which ShowIndex
            // reads for TransferIndexData.
            if (e != null && e.NewIndexMaskBehaviorData != null)
            {
                indexMaskBehaviorData = e.NewIndexMaskBehaviorData;
            }
        }

        /// <summary>
        /// Called when [validation results changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [EventSubscription("topics://PeldeRel.DocTrayPlugIn.Presentation.ShowValidationResultsInQualityWindow")]
        public void OnShowValidationResultsInQualityWindow(object sender, EventArgs e)
        {
            // Reads the collection stored by DoValidationAndArchiveDocument. After
            // ClearOldValidationMessages this is null.
            var result = State["PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults"] as ICollection<IValidationResult>;

            // delete name remainings if vgs request deleted
            if (State["PeldeRel.Dokumentekorb.Presentation.StateKey.VgsAvailable"] != null
                && (bool)State["PeldeRel.Dokumentekorb.Presentation.StateKey.VgsAvailable"] && result != null && result.Count > 0)
            {
                // When the VgsAvailable State flag is true, every result with id DKO10037 is
                // changed in place to DKO10038. This alters the stored collection itself, not a
                // copy.
                foreach (var m in result)
                {
                    if (m.MessageId == "DKO10037")
                    {
                        m.MessageId = "DKO10038";
                    }
                }
            }

            // The error flag is ignored here. A null or empty collection shows nothing.
            this.ShowDataQualityMessages(result);
        }

        /// <summary>
        /// Called when [show message object quality window].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DataEventArgs{T}"/> instance containing the event data.</param>
        [EventSubscription("topics://PeldeRel.DocTrayPlugIn.Presentation.ShowMessageObjectQualityWindow")]
        public void OnShowMessageObjectQualityWindow(object sender, DataEventArgs<string> e)
        {
            // The event payload is a message id, which the message manager resolves. Unknown ids
            // produce nothing.
            var messageObject = MessageManager.GetMessageObject(e.Data);

            if (messageObject == null)
            {
                return;
            }

            // Shown with an empty caption because the message is not tied to any field.
            this.ShowMessageObject(messageObject, string.Empty);
        }

        /// <summary>
        /// Called when [remove messages in quality window].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DataEventArgs{T}"/> instance containing the event data.</param>
        [EventSubscription("topics://PeldeRel.DocTrayPlugIn.Presentation.RemoveMessagesInQualityWindow")]
        public void OnRemoveMessagesInQualityWindow(object sender, DataEventArgs<string> e)
        {
            if (this.dataQualityMessageListener == null || this.dataQualityMessageListener.Messages == null)
            {
                return;
            }

            // Only the first message with the given id is removed. If the same id was shown twice,
            // one copy stays in the list.
            var messageObject = this.dataQualityMessageListener.Messages.FirstOrDefault(m => m.MessageId == e.Data);
            if (messageObject != null)
            {
                this.dataQualityMessageListener.Messages.Remove(messageObject);

            }
        }
        #endregion
        #endregion
    }
}
