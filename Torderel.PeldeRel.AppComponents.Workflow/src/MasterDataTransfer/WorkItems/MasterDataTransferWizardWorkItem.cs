/*
 * Runs the master-data transfer wizard. It builds the wizard pages, turns the user's ticks into
 * the options actually transferred, and writes summary and result texts into the work item's
 * State. Interactive runs wait for wizard events. Batch runs load options from the command line
 * and finish the wizard on the next idle cycle. OnMasterDataSelectionChanged keeps the mapped
 * options, texts and SelectionIsValid in step, and WizardFinishing hands the options to an
 * orchestrator work item. Services are resolved lazily, and failures are logged and then rethrown
 * or wrapped in DmsAppComponentsWorkflowException.
 */
using System;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Messages;
using Torderel.Framework.MicroParts.Wizard;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.WorkItems
{
    /// <summary>
    /// Builds on UIWorkItem, so State, Services and RootWorkItem come from the base class. The
    /// transfer itself is not run here: WizardFinishing delegates it to an
    /// IMasterDataTransferOrchestratorWorkItem and only stores and reacts to its result.
    /// </summary>
    internal class MasterDataTransferWizardWorkItem : UIWorkItem, IMasterDataTransferWizardWorkItem
    {
        #region Composite

        /// <summary>
        /// Cached service references, each filled on the first successful read of the matching
        /// protected property and reused afterwards. A field is assigned only when the lookup
        /// returns, so after a failed lookup it stays null and the next read tries again.
        /// </summary>
        IWizardWorkItem wizardWorkItem = null;
        IWorkItemManager workItemManager = null;
        ISmartPartManager smartPartManager = null;
        IMessageManager messageManager = null;
        IContentManager contentManager = null;
        IResourceDataManager resourceDataManager = null;
        ICommandLineManager commandLineManager = null;
        IMasterDataTransferEnvironmentService masterDataTransferEnvironmentService = null;
        IEnvironmentService environmentService = null;

        #endregion

        #region Private Members

        /// <summary>
        /// Starts true, so leaving the selection page is allowed until ValidateMasterDataSelection
        /// has seen an invalid order selection. ValidateStep reads this flag; nothing else in this
        /// class changes it.
        /// </summary>
        private bool selectionIsValid = true;

        /// <summary>
        /// Holds the options that will really be transferred. In interactive runs
        /// MapSelectionToDataTransferOptions writes individual flags into it, and the user's
        /// selection object is never stored here. In batch mode RunBatchMode replaces it as a whole
        /// with the command-line options.
        /// </summary>
        private DataTransferOptions dataTransferOptions;

        #endregion

        #region Protected properties

        /// <summary>
        /// Reading this may first trigger the WorkItemManager lookup, because the wizard is fetched
        /// through that manager with this work item as the argument. The same instance then serves
        /// event wiring, page nodes, batch step selection and error display.
        /// </summary>
        protected IWizardWorkItem WizardWorkItem
        {
            get
            {
                if (wizardWorkItem != null)
                {
                    return wizardWorkItem;
                }

                try
                {
                    wizardWorkItem = WorkItemManager.GetWorkItem<IWizardWorkItem>(this);

                    return wizardWorkItem;
                }
                catch (Exception ex)
                {
                    // The error is logged before the exception is classified, so every failure is
                    // recorded, whether it is later rethrown unchanged or wrapped.
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.GetWizardWorkItem, Namespace.TraceCategory, ex);

                    // System exceptions and exceptions that are already
                    // DmsAppComponentsWorkflowException are rethrown with their original stack.
                    // Any other exception is wrapped exactly once, so callers of this class see a
                    // single workflow exception type. The same pattern repeats in the members
                    // below.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException("WizardWorkItem could not be created", ex);
                }
            }
        }

        /// <summary>
        /// In this class it is used through the WizardWorkItem property. WizardFinishing does not
        /// use this cached instance and asks Services for the manager again on each call.
        /// </summary>
        protected IWorkItemManager WorkItemManager
        {
            get
            {
                if (workItemManager != null)
                {
                    return workItemManager;
                }

                try
                {
                    workItemManager = Services.Get<IWorkItemManager>(true);

                    return workItemManager;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.GetWorkItemManager, Namespace.TraceCategory, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException("WorkItemManager could not be created", ex);
                }
            }
        }

        /// <summary>
        /// Used only by the four page-initialisation methods, each of which creates its view from a
        /// fixed key string.
        /// </summary>
        protected ISmartPartManager SmartPartManager
        {
            get
            {
                if (smartPartManager != null)
                {
                    return smartPartManager;
                }

                try
                {
                    smartPartManager = Services.Get<ISmartPartManager>(true);

                    return smartPartManager;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.GetSmartPartManager, Namespace.TraceCategory, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException("SmartPartManager could not be created", ex);
                }
            }
        }

        /// <summary>
        /// Shows the question raised on cancel (DMS90001), whose Yes answer ends the wizard. It
        /// also shows the message DMS90004, which appears when leaving the selection page is
        /// blocked.
        /// </summary>
        protected IMessageManager MessageManager
        {
            get
            {
                if (messageManager != null)
                {
                    return messageManager;
                }

                try
                {
                    messageManager = Services.Get<IMessageManager>(true);

                    return messageManager;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.GetMessageManager, Namespace.TraceCategory, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException("MessageManager could not be created", ex);
                }
            }
        }

        /// <summary>
        /// CloseShell is called on every ending path: a confirmed cancel, WizardFinished, runs
        /// without a user desktop, and successful batch runs.
        /// </summary>
        protected IContentManager ContentManager
        {
            get
            {
                if (contentManager != null)
                {
                    return contentManager;
                }

                try
                {
                    contentManager = Services.Get<IContentManager>(true);

                    return contentManager;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.GetContentManager, Namespace.TraceCategory, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException("ContentManager could not be created", ex);
                }
            }
        }

        /// <summary>
        /// Every user-visible text in this class is read from the same resource set,
        /// "Torderel.PeldeRel.AppComponents.Resources", using the key passed as the first argument.
        /// </summary>
        protected IResourceDataManager ResourceDataManager
        {
            get
            {
                if (resourceDataManager != null)
                {
                    return resourceDataManager;
                }

                try
                {
                    resourceDataManager = Services.Get<IResourceDataManager>(true);

                    return resourceDataManager;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.GetResourceDataManager, Namespace.TraceCategory, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException("ResourceDataManager could not be created", ex);
                }
            }
        }

        /// <summary>
        /// Provides both the batch switch read by RunBatch and, in batch mode, the complete
        /// DataTransferOptions used instead of a user selection.
        /// </summary>
        protected ICommandLineManager CommandLineManager
        {
            get
            {
                if (commandLineManager != null)
                {
                    return commandLineManager;
                }

                try
                {
                    commandLineManager = Services.Get<ICommandLineManager>(true);

                    return commandLineManager;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.GetCommandLineManager, Namespace.TraceCategory, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException("CommandLineManager could not be created", ex);
                }
            }
        }

        /// <summary>
        /// Answers the per-category questions. The *Selectable and *TransferDateAvailable flags are
        /// stored once in RunWizard. The *TransferPossible checks are asked again on every
        /// selection change by MapSelectionToDataTransferOptions.
        /// </summary>
        protected IMasterDataTransferEnvironmentService MasterDataTransferEnvironmentService
        {
            get
            {
                if (masterDataTransferEnvironmentService != null)
                {
                    return masterDataTransferEnvironmentService;
                }

                try
                {
                    masterDataTransferEnvironmentService = Services.Get<IMasterDataTransferEnvironmentService>(true);

                    return masterDataTransferEnvironmentService;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.GetMasterDataTransferEnvironmentService, Namespace.TraceCategory, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException("MasterDataTransferEnvironmentService could not be created", ex);
                }
            }
        }

        /// <summary>
        /// Needed only for the admin check behind NotNukoAdminMessage.
        /// </summary>
        protected IEnvironmentService EnvironmentService
        {
            get
            {
                if (environmentService != null)
                {
                    return environmentService;
                }

                try
                {
                    environmentService = Services.Get<IEnvironmentService>(true);

                    return environmentService;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.GetEnvironmentService, Namespace.TraceCategory, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException("EnvironmentService could not be created", ex);
                }
            }
        }

        protected DataTransferOptions DataTransferOptions
        {
            get
            {
                // Creates an empty options object on first read, so this getter never returns
                // null. Mapping and the result-text properties can therefore dereference it before
                // any selection or batch options exist.
                return dataTransferOptions ?? (dataTransferOptions = new DataTransferOptions());
            }

            set
            {
                dataTransferOptions = value;
            }
        }

        /// <summary>
        /// Stored in State under a fixed key rather than in a field. It is set only by
        /// WizardFinishing, and only after the orchestrator reported TransferAllowedResult Ok.
        /// </summary>
        protected DataTransferResult DataTransferResult
        {
            get { return State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.DataTransferResult"] as DataTransferResult; }
            set
            {
                // Compares with == against what is already stored and skips the write when they
                // are equal, so assigning the same result again leaves State untouched.
                if (State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.DataTransferResult"] as DataTransferResult == value)
                {
                    return;
                }

                State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.DataTransferResult"] = value;
            }
        }

        /// <summary>
        /// Not cached: every read asks CommandLineManager again. RunWizard and WizardFinishing both
        /// read it, so each of them costs a separate command-line query.
        /// </summary>
        protected bool RunBatch
        {
            get
            {
                // The recorder scope also records the returned value through SetScopeReturnValue,
                // so the batch decision is visible in the trace.
                using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.GetRunBatch, null, Namespace.TraceCategory, this))
                {
                    try
                    {
                        bool runBatch = CommandLineManager.RunBatch();
                        scope.SetScopeReturnValue(runBatch);

                        return runBatch;
                    }
                    catch (Exception e)
                    {
                        DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.GetRunBatch, Namespace.TraceCategory, e);

                        if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                        if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                        throw new DmsAppComponentsWorkflowException("Loading RunBatch parameter from command line failed!", e);
                    }
                }
            }
        }

        /// <summary>
        /// Gives an empty string for users who pass IsNukoAdminOrSuperAdmin, and otherwise the
        /// not-admin warning text. RefreshSummaryMessages reads it on every selection change, so
        /// the admin check is repeated each time.
        /// </summary>
        protected string NotNukoAdminMessage
        {
            get
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.GetNotNukoAdminMessage, null, Namespace.TraceCategory, this))
                {
                    try
                    {
                        string notNukoAdminMessage = IsUserNukoAdmin()
                            ? string.Empty
                            : ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryNotNukoAdmin",
                                "Torderel.PeldeRel.AppComponents.Resources");

                        scope.SetScopeReturnValue(notNukoAdminMessage);
                        return notNukoAdminMessage;
                    }
                    catch (Exception e)
                    {
                        DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.GetNotNukoAdminMessage, Namespace.TraceCategory, e);

                        if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                        if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                        throw new DmsAppComponentsWorkflowException("Getting NotNukoAdminMessage failed!", e);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the mapped options, not the raw selection. Example: only case files ticked and
        /// order transfer possible maps Orders to true, so this warning appears although the user
        /// never ticked orders.
        /// </summary>
        protected string LongLastingTransferMessage
        {
            get
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.GetLongLastingTransferMessage, null, Namespace.TraceCategory, this))
                {
                    try
                    {
                        string longLastingTransferMessage = string.Empty;

                        if (DataTransferOptions.Orders || DataTransferOptions.CaseFiles)
                        {
                            longLastingTransferMessage = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryLongLastingTransfer",
                                "Torderel.PeldeRel.AppComponents.Resources");
                        }

                        scope.SetScopeReturnValue(longLastingTransferMessage);
                        return longLastingTransferMessage;
                    }
                    catch (Exception e)
                    {
                        DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.GetLongLastingTransferMessage, Namespace.TraceCategory, e);

                        if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                        if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                        throw new DmsAppComponentsWorkflowException("Getting LongLastingTransferMessage failed!", e);
                    }
                }
            }
        }

        protected bool SelectionIsValid
        {
            get { return selectionIsValid; }
            set { selectionIsValid = value; }
        }

        /// <summary>
        /// Each result-text property returns an empty string when its category is off after
        /// mapping. RefreshResultsMessages can therefore store all five without checking first.
        /// </summary>
        protected string CompaniesAndStructuresResultString
        {
            get
            {
                string resultString = string.Empty;

                if (DataTransferOptions == null)
                {
                    return resultString;
                }

                if (DataTransferOptions.CompaniesAndStructures)
                {
                    resultString = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsCompaniesAndStructures",
                        "Torderel.PeldeRel.AppComponents.Resources");
                }

                return resultString;
            }
        }

        /// <summary>
        /// The three filter checks run in sequence and each later match overwrites the text, so
        /// NoFilter wins over the two case-file filters, which share one resource. Example: only
        /// case files ticked with ChangesSinceLastTransfer maps to ReferencingSelectedCaseFile and
        /// gives the referencing text.
        /// </summary>
        protected string ClientsResultString
        {
            get
            {
                string resultString = string.Empty;

                if (DataTransferOptions == null)
                {
                    return resultString;
                }

                if (DataTransferOptions.Clients)
                {
                    if (DataTransferOptions.FilterClients.HavingPerformanceLawyer)
                    {
                        resultString = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsClientsReferencingCaseFiles",
                            "Torderel.PeldeRel.AppComponents.Resources");
                    }
                    if (DataTransferOptions.FilterClients.ReferencingSelectedCaseFile)
                    {
                        resultString = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsClientsReferencingCaseFiles",
                            "Torderel.PeldeRel.AppComponents.Resources");
                    }
                    if (DataTransferOptions.FilterClients.NoFilter)
                    {
                        resultString = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsClients",
                            "Torderel.PeldeRel.AppComponents.Resources");
                    }
                }

                return resultString;
            }
        }

        /// <summary>
        /// The PFB result text depends on the mapped Pfb flag alone; no filters are involved.
        /// </summary>
        protected string PfbResultString
        {
            get
            {
                string resultString = string.Empty;

                if (DataTransferOptions == null)
                {
                    return resultString;
                }

                if (DataTransferOptions.Pfb)
                {
                    resultString = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsPfb",
                        "Torderel.PeldeRel.AppComponents.Resources");
                }

                return resultString;
            }
        }

        /// <summary>
        /// Later checks overwrite earlier ones, so the effective priority is
        /// ChangesSinceLastTransfer, then the order year, then NoFilter, and last the two case-file
        /// reference filters, which share one resource.
        /// </summary>
        protected string OrdersResultString
        {
            get
            {
                string resultString = string.Empty;

                if (DataTransferOptions == null)
                {
                    return resultString;
                }

                if (DataTransferOptions.Orders)
                {
                    if (DataTransferOptions.FilterOrders.ReferencingCaseFile)
                    {
                        resultString = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsOrdersReferencingCaseFiles",
                            "Torderel.PeldeRel.AppComponents.Resources");
                    }
                    if (DataTransferOptions.FilterOrders.ReferencingSelectedCaseFile)
                    {
                        resultString = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsOrdersReferencingCaseFiles",
                            "Torderel.PeldeRel.AppComponents.Resources");
                    }
                    if (DataTransferOptions.FilterOrders.NoFilter)
                    {
                        resultString = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsOrders",
                            "Torderel.PeldeRel.AppComponents.Resources");
                    }
                    if (DataTransferOptions.FilterOrders.FilterOrderYear != null)
                    {
                        // The stored order year is passed as the format argument to the localised
                        // pattern.
                        resultString = string.Format(ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsOrdersByYear",
                            "Torderel.PeldeRel.AppComponents.Resources"), DataTransferOptions.FilterOrders.FilterOrderYear);
                    }
                    if (DataTransferOptions.FilterOrders.ChangesSinceLastTransfer)
                    {
                        resultString = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsChangedOrders",
                            "Torderel.PeldeRel.AppComponents.Resources");
                    }
                }

                return resultString;
            }
        }

        /// <summary>
        /// Same overwrite scheme: ChangesSinceLastTransfer beats OnlyActiveCaseFiles, which beats
        /// the unfiltered text.
        /// </summary>
        protected string CaseFilesResultString
        {
            get
            {
                string resultString = string.Empty;

                if (DataTransferOptions == null)
                {
                    return resultString;
                }

                if (DataTransferOptions.CaseFiles)
                {
                    if (DataTransferOptions.FilterCaseFiles.NoFilter)
                    {
                        resultString = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsCaseFiles",
                            "Torderel.PeldeRel.AppComponents.Resources");
                    }
                    if (DataTransferOptions.FilterCaseFiles.OnlyActiveCaseFiles)
                    {
                        resultString = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsOnlyActiveCaseFiles",
                            "Torderel.PeldeRel.AppComponents.Resources");
                    }
                    if (DataTransferOptions.FilterCaseFiles.ChangesSinceLastTransfer)
                    {
                        resultString = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsChangedCaseFiles",
                            "Torderel.PeldeRel.AppComponents.Resources");
                    }
                }

                return resultString;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Entry point. It attaches the wizard to the workspace, stores the availability flags,
        /// adds the pages and starts the wizard. Batch handling starts only after the wizard has
        /// been started, because batch mode selects and finishes existing nodes.
        /// </summary>
        public void RunWizard(IWorkspace workspace)
        {
            using (DmsRecorder.RecordScope(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.RunWizard, null, Namespace.TraceCategory, this, Namespace.TraceCategory, this))
            {
                try
                {
                    // Must run first, because it attaches the event handlers and the workspace
                    // before any page node is added or the wizard starts.
                    InitWizardWorkItem(workspace);

                    // These flags are computed once per run and stored before any page is created.
                    // Later selection changes do not refresh them.
                    State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.IsOrderTransferDateAvailable"] = MasterDataTransferEnvironmentService.IsOrderTransferDateAvailable();
                    State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.IsCaseFileTransferDateAvailable"] = MasterDataTransferEnvironmentService.IsCaseFileTransferDateAvailable();

                    State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.ClientsSelectable"] = MasterDataTransferEnvironmentService.IsClientTransferSelectable();
                    State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.PfbSelectable"] = MasterDataTransferEnvironmentService.IsPfbTransferSelectable();
                    State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.OrdersSelectable"] = MasterDataTransferEnvironmentService.IsOrderTransferSelectable();
                    State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.CaseFilesSelectable"] = MasterDataTransferEnvironmentService.IsCaseFileTransferSelectable();

                    // Nodes are added in this order: hidden empty page, selection, summary,
                    // results. Batch mode later looks up the summary node by the same key used in
                    // InitSummaryPage, so the keys must match.
                    InitStartPage();
                    InitMasterDataSelectionPage();
                    InitSummaryPage();
                    InitResultsPage();

                    WizardWorkItem.RunWizard();

                    // Interactive runs skip this and continue through wizard events. In batch mode
                    // the command-line options replace any selection.
                    if (RunBatch)
                    {
                        RunBatchMode();
                    }
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.RunWizard, Namespace.TraceCategory, e);

                    if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                    throw new DmsAppComponentsWorkflowException("Running MasterDataTransferWizard failed!", e);
                }
            }
        }

        /// <summary>
        /// Replaces DataTransferOptions outright. As a result, MapSelectionToDataTransferOptions
        /// and ValidateMasterDataSelection are never applied to command-line options, and the
        /// summary texts are not refreshed; only the result texts are.
        /// </summary>
        private void RunBatchMode()
        {
            using (DmsRecorder.RecordScope(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.RunBatchMode, null, Namespace.TraceCategory, this, Namespace.TraceCategory, this))
            {
                try
                {
                    DataTransferOptions = CommandLineManager.CreateDataTransferOptions();

                    RunWizardInBatchMode();
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.RunBatchMode, Namespace.TraceCategory, e);

                    if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                    throw new DmsAppComponentsWorkflowException("Running batch mode failed!", e);
                }
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Called with the user's current selection, and the order of the four calls matters.
        /// Mapping runs first, so the long-lasting warning and the result texts read the new mapped
        /// options. The summaries use the raw selection. Validation runs last, so SelectionIsValid
        /// matches this selection when ValidateStep next runs. There is no try/catch here because
        /// each callee wraps its own failures.
        /// </summary>
        public void OnMasterDataSelectionChanged(DataTransferOptions newValue)
        {
            using (DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.OnMasterDataSelectionChanged, null, Namespace.TraceCategory, this))
            {
                MapSelectionToDataTransferOptions(newValue);
                RefreshSummaryMessages(newValue);
                RefreshResultsMessages();
                ValidateMasterDataSelection(newValue);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Raised when the user cancels the wizard. Setting e.Cancel keeps the wizard open; not
        /// setting it lets the cancel proceed.
        /// </summary>
        private void WizardCanceled(object sender, WizardCancelSelectionEventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.WizardCanceled, null, Namespace.TraceCategory, this))
            {
                try
                {
                    // A Yes answer shuts down through the same path as a normal finish, including
                    // the forced-shutdown flag on the root work item.
                    if (MessageManager.Show<MessageResult>("DMS90001") == MessageResult.Yes)
                    {
                        WizardFinished();
                    }
                    else
                    {
                        // Any answer other than Yes keeps the wizard open on its current step.
                        e.Cancel = true;
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.WizardCanceled, Namespace.TraceCategory, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException("Canceling the wizard failed!", ex);
                }
            }
        }

        /// <summary>
        /// Adapts the framework's WizardFinished event to the shared shutdown method, which
        /// WizardCanceled also uses.
        /// </summary>
        private void WizardFinished(object sender, EventArgs e)
        {
            WizardFinished();
        }

        /// <summary>
        /// Runs the actual transfer while the wizard is finishing; setting e.Cancel keeps the
        /// wizard on its page. The orchestrator is resolved outside the try, so a lookup failure
        /// propagates without setting Cancel and without the exception dialog.
        /// </summary>
        private void WizardFinishing(object sender, WizardCancelSelectionEventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.WizardFinishing, null, Namespace.TraceCategory, this))
            {
                IMasterDataTransferOrchestratorWorkItem orchestratorWorkItem = Services.Get<IWorkItemManager>(true)
                        .GetWorkItem<IMasterDataTransferOrchestratorWorkItem>(this);

                try
                {
                    // The orchestrator receives the mapped options, or the command-line options in
                    // batch mode, never the raw selection.
                    DataTransferResult dataTransferResult = orchestratorWorkItem.RunMasterDataMasterDataTransfer(DataTransferOptions);

                    // The orchestrator is terminated as soon as the run returns. Clearing the
                    // local variable keeps the finally block from terminating it a second time.
                    // The finally block still covers the case where the run throws.
                    var uiWorkItem = orchestratorWorkItem as UIWorkItem;

                    if (uiWorkItem != null)
                    {
                        uiWorkItem.Terminate();
                        orchestratorWorkItem = null;
                    }

                    // If the transfer is refused, finishing is cancelled and DataTransferResult
                    // keeps its previous value, so the user stays on the current step and no
                    // shutdown flag is set.
                    if (dataTransferResult.TransferAllowedResult.ResultCode != ResultCode.Ok)
                    {
                        e.Cancel = true;

                        return;
                    }

                    // Stored in State before any CloseShell call below, so the result is already
                    // in place when closing starts.
                    DataTransferResult = dataTransferResult;

                    // Set before any CloseShell call in this method, just as WizardFinished sets
                    // it before closing.
                    RootWorkItem.State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.RootWorkItem.RootWorkItemForceShutdown"] = true;

                    // Environment.UserInteractive is false when the process has no user desktop,
                    // for example under a scheduled task or a service. The result code is then
                    // written through RecordError whatever its value, and the shell is always
                    // closed afterwards.
                    if (!Environment.UserInteractive)
                    {
                        DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.WizardFinishing, Namespace.TraceCategory, "MasterDataTransfer - Result: {0} - Aufgabenplanung/ohne Oberfläche",
                            new object[] { dataTransferResult.ResultCode });

                        // Only the Exception and ErrorWithLog result codes add the report-path
                        // message. A null or empty ReportPath is formatted as an empty string.
                        if (dataTransferResult.ResultCode == ResultCode.Exception || dataTransferResult.ResultCode == ResultCode.ErrorWithLog)
                        {
                            string resultsMessage = string.Format(ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsLogMessage",
                                "Torderel.PeldeRel.AppComponents.Resources"), !string.IsNullOrEmpty(dataTransferResult.ReportPath) ? dataTransferResult.ReportPath : string.Empty);

                            DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.WizardFinishing, Namespace.TraceCategory, "MasterDataTransfer - {0}",
                                new object[] { resultsMessage });
                        }

                        // Closing without a user is unconditional here, because nobody could act
                        // on a still-open wizard.
                        ContentManager.CloseShell();
                    }

                    //Wird die Transportaufgabe per CommandLine aufgerufen, dann ist die Oberfläche verboten und is muss hier die Anwendung beendet werden.
                    if (RunBatch && dataTransferResult.ResultCode == ResultCode.Ok)
                    {
                        // Batch runs close the shell only on an Ok result. For any other result
                        // code the shell stays open, unless the branch above has already closed it
                        // because no user desktop is present.
                        ContentManager.CloseShell();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure cancels finishing and is shown against the wizard work item.
                    // Only system exceptions are rethrown; all others end here after being
                    // displayed.
                    e.Cancel = true;

                    ExceptionInfo.ShowException(WizardWorkItem as WorkItem, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                }
                finally
                {
                    // Reached with a non-null orchestrator only when the run threw before the
                    // early termination above. After a normal run the local variable is already
                    // null.
                    var uiWorkItem = orchestratorWorkItem as UIWorkItem;

                    if (uiWorkItem != null)
                    {
                        uiWorkItem.Terminate();
                        orchestratorWorkItem = null;
                    }
                }
            }
        }

        /// <summary>
        /// Shared shutdown used by a confirmed cancel and by the finished event. The
        /// forced-shutdown flag goes onto the root work item first, and only then is the shell
        /// closed.
        /// </summary>
        private void WizardFinished()
        {
            using (DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.WizardFinished, null, Namespace.TraceCategory, this))
            {
                try
                {
                    RootWorkItem.State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.RootWorkItem.RootWorkItemForceShutdown"] = true;

                    ContentManager.CloseShell();
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.WizardFinished, Namespace.TraceCategory, e);

                    if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                    throw new DmsAppComponentsWorkflowException("An error occured when the wizard was finished!", e);
                }
            }
        }

        /// <summary>
        /// Handles every step selection but checks only when the event's current node is the
        /// selection page. While SelectionIsValid is false, every step selection from that node is
        /// cancelled.
        /// </summary>
        private void ValidateStep(object sender, WizardCancelSelectionEventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.ValidateStep, null, Namespace.TraceCategory, this))
            {
                try
                {
                    string currentViewKey = e.CurrentNode.Key;

                    if (currentViewKey == "Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.WizardMasterDataSelectionView")
                    {
                        e.Cancel = !SelectionIsValid;

                        if (e.Cancel)
                        {
                            // The message is shown only when the step change is cancelled; a valid
                            // selection passes without a message.
                            MessageManager.Show(this, "DMS90004");
                        }
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.ValidateStep, Namespace.TraceCategory, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException("Validating a wizard step failed!", ex);
                }
            }
        }

        /// <summary>
        /// Configures the wizard before any node exists. Each handler is removed before it is
        /// added, so calling this again does not subscribe it twice; removing a handler that was
        /// never added is a no-op for .NET events.
        /// </summary>
        private void InitWizardWorkItem(IWorkspace workspace)
        {
            using (DmsRecorder.RecordScope(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.InitWizardWorkItem, null, Namespace.TraceCategory, this))
            {
                try
                {
                    // Sets the wizard to WizardMode.Default before the event handlers and the
                    // workspace are attached.
                    WizardWorkItem.Mode = WizardMode.Default;

                    WizardWorkItem.WizardCanceled -= new EventHandler<WizardCancelSelectionEventArgs>(WizardCanceled);
                    WizardWorkItem.WizardCanceled += new EventHandler<WizardCancelSelectionEventArgs>(WizardCanceled);

                    WizardWorkItem.WizardFinishing -= new EventHandler<WizardCancelSelectionEventArgs>(WizardFinishing);
                    WizardWorkItem.WizardFinishing += new EventHandler<WizardCancelSelectionEventArgs>(WizardFinishing);

                    WizardWorkItem.WizardFinished -= new EventHandler(WizardFinished);
                    WizardWorkItem.WizardFinished += new EventHandler(WizardFinished);

                    WizardWorkItem.StepSelected -= new EventHandler<WizardCancelSelectionEventArgs>(ValidateStep);
                    WizardWorkItem.StepSelected += new EventHandler<WizardCancelSelectionEventArgs>(ValidateStep);

                    // ShowStartPage is off and the first node added is a hidden empty page;
                    // ShowEndPage is on.
                    WizardWorkItem.Workspace = workspace;
                    WizardWorkItem.ShowStartPage = false;
                    WizardWorkItem.ShowEndPage = true;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.InitWizardWorkItem, Namespace.TraceCategory, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsWorkflowException("WizardWorkItem could not be created!", ex);
                }
            }
        }

        /// <summary>
        /// Adds the node for the empty-page view with fixed, non-localised title and info text.
        /// </summary>
        private void InitStartPage()
        {
            using (DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.InitStartPage, null, Namespace.TraceCategory, this))
            {
                try
                {
                    ISmartPart wizardEmptyPageView = SmartPartManager.AddNewSmartPart(null, "Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.WizardEmptyPageView", this);

                    WizardWorkItem.AddNode("Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.WizardEmptyPageView", "empty page",
                        wizardEmptyPageView,
                        "empty page", WizardNodeState.Hidden);
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.InitStartPage, Namespace.TraceCategory, e);

                    if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                    throw new DmsAppComponentsWorkflowException("StartPage could not be created!", e);
                }
            }
        }

        /// <summary>
        /// The selection page's title and info text come from resources. Its key is the one
        /// ValidateStep compares against, so both strings must stay equal.
        /// </summary>
        private void InitMasterDataSelectionPage()
        {
            using (DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.InitMasterDataSelectionPage, null, Namespace.TraceCategory, this))
            {
                try
                {
                    ISmartPart wizardMasterDataSelectionView = SmartPartManager.AddNewSmartPart(null, "Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.WizardMasterDataSelectionView", this);

                    WizardWorkItem.AddNode("Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.WizardMasterDataSelectionView",
                        ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_MasterDataSelectionStep",
                            "Torderel.PeldeRel.AppComponents.Resources"),
                        wizardMasterDataSelectionView,
                        ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_MasterDataSelectionInfo",
                            "Torderel.PeldeRel.AppComponents.Resources"),
                        WizardNodeState.Hidden);
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.InitMasterDataSelectionPage, Namespace.TraceCategory, e);

                    if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                    throw new DmsAppComponentsWorkflowException("MasterDataSelectionPage could not be created!", e);
                }
            }
        }

        /// <summary>
        /// The summary node key is looked up again by RunWizardInBatchMode and
        /// OnApplicationIdleLoaded, so renaming it here breaks batch mode.
        /// </summary>
        private void InitSummaryPage()
        {
            using (DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.InitSummaryPage, null, Namespace.TraceCategory, this))
            {
                try
                {
                    ISmartPart wizardSummaryView = SmartPartManager.AddNewSmartPart(null, "Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.WizardSummaryView", this);

                    WizardWorkItem.AddNode("Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.WizardSummaryView",
                        ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryStep",
                            "Torderel.PeldeRel.AppComponents.Resources"),
                        wizardSummaryView,
                        ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryInfo",
                            "Torderel.PeldeRel.AppComponents.Resources"),
                        WizardNodeState.Hidden);
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.InitSummaryPage, Namespace.TraceCategory, e);

                    if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                    throw new DmsAppComponentsWorkflowException("SummaryPage could not be created!", e);
                }
            }
        }

        /// <summary>
        /// Like the empty page, the results page uses fixed, non-localised strings for its title
        /// and info text.
        /// </summary>
        private void InitResultsPage()
        {
            using (DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.InitResultsPage, null, Namespace.TraceCategory, this))
            {
                try
                {
                    ISmartPart wizardResultView = SmartPartManager.AddNewSmartPart(null, "Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.WizardResultView", this);

                    WizardWorkItem.AddNode("Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.WizardResultView",
                        "resultView",
                        wizardResultView,
                        "resultView", WizardNodeState.Hidden);
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.InitResultsPage, Namespace.TraceCategory, e);

                    if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                    throw new DmsAppComponentsWorkflowException("ResultsPage could not be created!", e);
                }
            }
        }

        /// <summary>
        /// Also returns true for super admins, because the environment check covers both roles. The
        /// result is recorded in the scope.
        /// </summary>
        private bool IsUserNukoAdmin()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.IsUserNukoAdmin, null, Namespace.TraceCategory, this))
            {
                try
                {
                    bool nukoAdmin = EnvironmentService.IsNukoAdminOrSuperAdmin();

                    scope.SetScopeReturnValue(nukoAdmin);
                    return nukoAdmin;
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.IsUserNukoAdmin, Namespace.TraceCategory, e);

                    if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                    throw new DmsAppComponentsWorkflowException("Error while checking if user is nuko admin!", e);
                }
            }
        }

        /// <summary>
        /// Only the orders part of a selection can be invalid: orders ticked without NoFilter,
        /// ChangesSinceLastTransfer or a year. Example: Orders true with both flags false and
        /// FilterOrderYear null gives false; adding a year gives true. Any selection without orders
        /// is valid, and case-file filters are not checked.
        /// </summary>
        private void ValidateMasterDataSelection(DataTransferOptions masterDataSelection)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.ValidateMasterDataSelection, null, Namespace.TraceCategory, this))
            {
                try
                {
                    if (masterDataSelection.Orders && !masterDataSelection.FilterOrders.NoFilter && !masterDataSelection.FilterOrders.ChangesSinceLastTransfer &&
                        masterDataSelection.FilterOrders.FilterOrderYear == null)
                    {
                        // Only the flag and an information entry are recorded here. The user is
                        // told later, in ValidateStep, when they try to leave the selection page.
                        SelectionIsValid = false;
                        scope.RecordInformation("Invalid order selection!");
                    }
                    else
                    {
                        SelectionIsValid = true;
                    }
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.ValidateMasterDataSelection, Namespace.TraceCategory, e);

                    if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                    throw new DmsAppComponentsWorkflowException("Validating the users master data selection failed!", e);
                }
            }
        }

        /// <summary>
        /// Refreshes the result texts from the command-line options, selects the summary step, and
        /// defers finishing to the next idle cycle of the Windows Forms message loop.
        /// </summary>
        private void RunWizardInBatchMode()
        {
            using (DmsRecorder.RecordScope(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.RunWizardInBatchMode, null, Namespace.TraceCategory, this))
            {
                RefreshResultsMessages();

                // The summary node is found by the same key InitSummaryPage used.
                WizardWorkItem.SelectStep(WizardWorkItem.GetNode("Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.WizardSummaryView"));
                //In der WindowsForms-App wird erst der zweite Step ausgewählt.
                Application.Idle -= OnApplicationIdleLoaded;
                // The handler is removed before it is added, so at most one pending finish exists
                // even if this runs again.
                Application.Idle += OnApplicationIdleLoaded;
            }
        }

        private void OnApplicationIdleLoaded(object sender, EventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.OnApplicationIdleLoaded, null, Namespace.TraceCategory, this))
            {
                // Application.Idle fires each time the message loop becomes idle. Removing the
                // handler first makes this finish run exactly once.
                Application.Idle -= OnApplicationIdleLoaded;

                // Asks the wizard to finish from the summary node. The transfer and shutdown
                // happen in the handlers attached in InitWizardWorkItem.
                WizardWorkItem.FinishWizard(WizardWorkItem.GetNode("Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.WizardSummaryView"));
            }
        }

        /// <summary>
        /// Derives the transferred options from the user's ticks. Each category also needs the
        /// environment's *TransferPossible check, and some categories pull in others. Example, all
        /// checks true and only case files ticked with ChangesSinceLastTransfer: companies,
        /// clients, case files and orders become true. Clients and orders both get
        /// ReferencingSelectedCaseFile, and the user-chosen order filters stay false.
        /// </summary>
        private void MapSelectionToDataTransferOptions(DataTransferOptions selectedOptions)
        {
            using (DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.MapSelectionToDataTransferOptions, null, Namespace.TraceCategory, this))
            {
                try
                {
                    // && binds tighter than ||, so this reads: possible and (clients, or orders
                    // with a usable filter, or case files). Orders ticked without any filter do
                    // not pull in companies.
                    DataTransferOptions.CompaniesAndStructures = MasterDataTransferEnvironmentService.IsCompaniesAndStructuresTransferPossible() && (
                                                                       selectedOptions.Clients ||
                                                                       selectedOptions.Orders &&
                                                                       (selectedOptions.FilterOrders.NoFilter || selectedOptions.FilterOrders.ChangesSinceLastTransfer ||
                                                                        selectedOptions.FilterOrders.FilterOrderYear != null) ||
                                                                       selectedOptions.CaseFiles);

                    // Clients follow the same rule, so ticking only orders or only case files
                    // still transfers clients.
                    DataTransferOptions.Clients = MasterDataTransferEnvironmentService.IsClientTransferPossible() && (
                                                      selectedOptions.Clients ||
                                                      selectedOptions.Orders &&
                                                      (selectedOptions.FilterOrders.NoFilter || selectedOptions.FilterOrders.ChangesSinceLastTransfer ||
                                                       selectedOptions.FilterOrders.FilterOrderYear != null) ||
                                                      selectedOptions.CaseFiles);

                    DataTransferOptions.FilterClients.NoFilter = DataTransferOptions.Clients && (selectedOptions.Clients || selectedOptions.Orders);
                    DataTransferOptions.FilterClients.HavingPerformanceLawyer = DataTransferOptions.Clients && selectedOptions.CaseFiles && !selectedOptions.Clients;

                    // Final client filters. NoFilter applies when clients or orders were ticked.
                    // For clients implied only by case files, HavingPerformanceLawyer applies
                    // without the case-file changes filter and ReferencingSelectedCaseFile with
                    // it. Example: only case files ticked, no changes filter, gives
                    // HavingPerformanceLawyer.
                    DataTransferOptions.FilterClients.NoFilter = DataTransferOptions.Clients && (selectedOptions.Clients || selectedOptions.Orders);
                    DataTransferOptions.FilterClients.HavingPerformanceLawyer = DataTransferOptions.Clients && selectedOptions.CaseFiles && !selectedOptions.FilterCaseFiles.ChangesSinceLastTransfer && !selectedOptions.Clients;
                    DataTransferOptions.FilterClients.ReferencingSelectedCaseFile = DataTransferOptions.Clients && selectedOptions.CaseFiles && selectedOptions.FilterCaseFiles.ChangesSinceLastTransfer && !selectedOptions.Clients;

                    // PFB depends on nothing else; only the user's tick and the environment check
                    // decide.
                    DataTransferOptions.Pfb = MasterDataTransferEnvironmentService.IsPfbTransferPossible() && selectedOptions.Pfb;

                    // Must be mapped before orders, because the order flags below read
                    // DataTransferOptions.CaseFiles.
                    DataTransferOptions.CaseFiles = MasterDataTransferEnvironmentService.IsCaseFileTransferPossible() && selectedOptions.CaseFiles;

                    // Case-file filters are copied only when case files survive mapping, so a
                    // category the environment refuses leaves all its filters false.
                    DataTransferOptions.FilterCaseFiles.NoFilter = DataTransferOptions.CaseFiles && selectedOptions.FilterCaseFiles.NoFilter;
                    DataTransferOptions.FilterCaseFiles.ChangesSinceLastTransfer = DataTransferOptions.CaseFiles && selectedOptions.FilterCaseFiles.ChangesSinceLastTransfer;
                    DataTransferOptions.FilterCaseFiles.OnlyActiveCaseFiles = DataTransferOptions.CaseFiles && selectedOptions.FilterCaseFiles.OnlyActiveCaseFiles;

                    // Orders are transferred when ticked with a usable filter or when implied by
                    // case files, provided order transfer is possible.
                    DataTransferOptions.Orders = MasterDataTransferEnvironmentService.IsOrderTransferPossible() && (
                                                      selectedOptions.Orders && (selectedOptions.FilterOrders.NoFilter || selectedOptions.FilterOrders.ChangesSinceLastTransfer ||
                                                                                 selectedOptions.FilterOrders.FilterOrderYear != null) ||
                                                      selectedOptions.CaseFiles);

                    // Explicit order filters need the orders tick itself, so orders implied only
                    // by case files keep these false.
                    DataTransferOptions.FilterOrders.NoFilter = DataTransferOptions.Orders && selectedOptions.Orders && selectedOptions.FilterOrders.NoFilter;
                    DataTransferOptions.FilterOrders.ChangesSinceLastTransfer = DataTransferOptions.Orders && selectedOptions.Orders && selectedOptions.FilterOrders.ChangesSinceLastTransfer;
                    // The year is kept only when neither NoFilter nor ChangesSinceLastTransfer was
                    // ticked; otherwise it is cleared to null.
                    DataTransferOptions.FilterOrders.FilterOrderYear = DataTransferOptions.Orders && selectedOptions.Orders && selectedOptions.FilterOrders.FilterOrderYear != null &&
                                                                       !selectedOptions.FilterOrders.NoFilter && !selectedOptions.FilterOrders.ChangesSinceLastTransfer
                        ? selectedOptions.FilterOrders.FilterOrderYear
                        : null;
                    // Reads the already mapped CaseFiles and FilterOrders.NoFilter, so it must
                    // stay after those assignments. Orders tied to case files get
                    // ReferencingCaseFile without the case-file changes filter and
                    // ReferencingSelectedCaseFile with it.
                    DataTransferOptions.FilterOrders.ReferencingCaseFile = DataTransferOptions.Orders && DataTransferOptions.CaseFiles && !selectedOptions.FilterCaseFiles.ChangesSinceLastTransfer && !DataTransferOptions.FilterOrders.NoFilter;
                    // Writes through the backing field, which is already non-null here because
                    // earlier property reads in this method created it.
                    dataTransferOptions.FilterOrders.ReferencingSelectedCaseFile = DataTransferOptions.Orders && DataTransferOptions.CaseFiles && selectedOptions.FilterCaseFiles.ChangesSinceLastTransfer && !DataTransferOptions.FilterOrders.NoFilter;
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.MapSelectionToDataTransferOptions, Namespace.TraceCategory, e);

                    if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                    throw new DmsAppComponentsWorkflowException("Mapping the users master data selection to data transfer options failed!", e);
                }
            }
        }

        #endregion

        #region State-Updates

        /// <summary>
        /// The clients, PFB, orders and case-file summaries use the raw selection, while the
        /// long-lasting warning reads the mapped options and so depends on mapping having run
        /// first. Every key receives a value, an empty string when nothing applies.
        /// </summary>
        private void RefreshSummaryMessages(DataTransferOptions selectedOptions)
        {
            using (DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.RefreshSummaryMessages, null, Namespace.TraceCategory, this))
            {
                try
                {
                    State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.SummaryClients"] = GetClientsSummary(selectedOptions);
                    State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.SummaryPfb"] = GetPfbSummary(selectedOptions);
                    State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.SummaryOrders"] = GetOrdersSummary(selectedOptions);
                    State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.SummaryCaseFiles"] = GetCaseFilesSummary(selectedOptions);
                    State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.SummaryLongLastingTransfer"] = LongLastingTransferMessage;
                    State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.SummaryNotNukoAdmin"] = NotNukoAdminMessage;
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.RefreshSummaryMessages, Namespace.TraceCategory, e);

                    if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                    throw new DmsAppComponentsWorkflowException("Refreshing summary messages failed!", e);
                }
            }
        }

        /// <summary>
        /// Result texts depend only on the mapped options. This runs on every selection change and
        /// once in batch mode.
        /// </summary>
        private void RefreshResultsMessages()
        {
            using (DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.RefreshResultsMessages, null, Namespace.TraceCategory, this))
            {
                try
                {
                    State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.ResultsCompaniesAndStructures"] = CompaniesAndStructuresResultString;
                    State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.ResultsClients"] = ClientsResultString;
                    State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.ResultsPfb"] = PfbResultString;
                    State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.ResultsOrders"] = OrdersResultString;
                    State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.ResultsCaseFiles"] = CaseFilesResultString;
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.RefreshResultsMessages, Namespace.TraceCategory, e);

                    if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                    throw new DmsAppComponentsWorkflowException("Refreshing results messages failed!", e);
                }
            }
        }

        #endregion

        #region Summaries

        /// <summary>
        /// Only the explicit clients tick counts, so clients pulled in by orders or case files
        /// produce no summary text here.
        /// </summary>
        private string GetClientsSummary(DataTransferOptions selectedOptions)
        {
            using (DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.GetClientsSummary, null, Namespace.TraceCategory, this))
            {
                try
                {
                    string summaryClients = string.Empty;

                    if (selectedOptions == null)
                    {
                        return summaryClients;
                    }

                    if (selectedOptions.Clients)
                    {
                        summaryClients = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryClients",
                            "Torderel.PeldeRel.AppComponents.Resources");
                    }

                    return summaryClients;
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.GetClientsSummary, Namespace.TraceCategory, e);

                    if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                    throw new DmsAppComponentsWorkflowException("Getting clients summary message failed!", e);
                }
            }
        }

        /// <summary>
        /// Mirrors the PFB tick; a null selection gives an empty string.
        /// </summary>
        private string GetPfbSummary(DataTransferOptions selectedOptions)
        {
            using (DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.GetPfbSummary, null, Namespace.TraceCategory, this))
            {
                try
                {
                    string summaryPfb = string.Empty;

                    if (selectedOptions == null)
                    {
                        return summaryPfb;
                    }

                    if (selectedOptions.Pfb)
                    {
                        summaryPfb = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryPfb",
                            "Torderel.PeldeRel.AppComponents.Resources");
                    }

                    return summaryPfb;
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.GetPfbSummary, Namespace.TraceCategory, e);

                    if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                    throw new DmsAppComponentsWorkflowException("Getting PFB summary message failed!", e);
                }
            }
        }

        /// <summary>
        /// Starts from the general orders text and refines it; ChangesSinceLastTransfer is checked
        /// last, so it wins over a year. Example: a year with NoFilter and ChangesSinceLastTransfer
        /// both false gives the by-year text, and adding ChangesSinceLastTransfer switches to the
        /// changed-orders text.
        /// </summary>
        private string GetOrdersSummary(DataTransferOptions selectedOptions)
        {
            using (DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.GetOrdersSummary, null, Namespace.TraceCategory, this))
            {
                try
                {
                    string summaryOrders = string.Empty;

                    if (selectedOptions == null || !selectedOptions.Orders)
                    {
                        return summaryOrders;
                    }

                    summaryOrders = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryOrders",
                        "Torderel.PeldeRel.AppComponents.Resources");

                    // The year text is used only when no other order filter is ticked, matching
                    // how MapSelectionToDataTransferOptions keeps the year.
                    if (selectedOptions.FilterOrders.FilterOrderYear != null && !selectedOptions.FilterOrders.NoFilter && !selectedOptions.FilterOrders.ChangesSinceLastTransfer)
                    {
                        summaryOrders = string.Format(ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryOrdersByYear",
                            "Torderel.PeldeRel.AppComponents.Resources"), selectedOptions.FilterOrders.FilterOrderYear);
                    }

                    if (selectedOptions.FilterOrders.ChangesSinceLastTransfer)
                    {
                        summaryOrders = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryChangedOrders",
                            "Torderel.PeldeRel.AppComponents.Resources");
                    }

                    return summaryOrders;
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.GetOrdersSummary, Namespace.TraceCategory, e);

                    if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                    throw new DmsAppComponentsWorkflowException("Getting orders summary message failed!", e);
                }
            }
        }

        /// <summary>
        /// Same override scheme as orders: ChangesSinceLastTransfer beats OnlyActiveCaseFiles,
        /// which beats the general case-file text. Without the case-files tick the result is empty.
        /// </summary>
        private string GetCaseFilesSummary(DataTransferOptions selectedOptions)
        {
            using (DmsRecorder.RecordScope(Reasons.ThrowError, MasterDataTransferWizardWorkItemModule.GetCaseFilesSummary, null, Namespace.TraceCategory, this))
            {
                try
                {
                    string summaryCaseFiles = string.Empty;

                    if (selectedOptions == null || !selectedOptions.CaseFiles)
                    {
                        return summaryCaseFiles;
                    }

                    summaryCaseFiles = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryCaseFiles",
                        "Torderel.PeldeRel.AppComponents.Resources");

                    if (selectedOptions.FilterCaseFiles.OnlyActiveCaseFiles)
                    {
                        summaryCaseFiles = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryOnlyActiveCaseFiles",
                            "Torderel.PeldeRel.AppComponents.Resources");
                    }

                    if (selectedOptions.FilterCaseFiles.ChangesSinceLastTransfer)
                    {
                        summaryCaseFiles = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryChangedCaseFiles",
                            "Torderel.PeldeRel.AppComponents.Resources");
                    }

                    return summaryCaseFiles;
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.UIReject, MasterDataTransferWizardWorkItemModule.GetCaseFilesSummary, Namespace.TraceCategory, e);

                    if (DmsExceptionHelper.IsSystemException(e)) { throw; }
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) { throw; }

                    throw new DmsAppComponentsWorkflowException("Getting case files summary message failed!", e);
                }
            }
        }

        #endregion
    }
}
