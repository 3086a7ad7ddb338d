/*
 * Runs the master data transfer shell's content area. It keeps the shell workspace from
 * construction, registers itself as the IContentManager service during initialization and removes
 * that registration on termination. When run, it asks the master data transfer manager to validate
 * the environment. On failure it shows the resulting messages in interactive sessions only, flags
 * the root work item for forced shutdown and closes the shell; otherwise it stores the help flag
 * in its state and shows a start page. Callers then use it to open the wizard or the command-line
 * help as child work items, or to close the shell, with services fetched lazily and cached in
 * fields.
 */
#region Using Directives

using System;

using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.OpCodes;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.Framework.WorkItemModel;

#endregion


namespace Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.WorkItems
{
    /// <summary>
    /// Work item for the content element. Implements <see cref="IContentManager"/>. 
    /// </summary>
    internal sealed class ContentWorkItem : UIWorkItem, IContentManager
    {
        #region Private Fields

        /// <summary>
        /// PresentationManager.
        /// </summary>
        private IPresentationManager presentationManager;

        /// <summary>
        /// SmartPartManager.
        /// </summary>
        private ISmartPartManager smartPartManager;

        /// <summary>
        /// CommandLineManager.
        /// </summary>
        private ICommandLineManager commandLineManager;

        /// <summary>
        /// MasterDataTransferManager.
        /// </summary>
        private IMasterDataTransferManager masterDataTransferManager;

        /// <summary>
        /// MessageManager.
        /// </summary>
        private IMessageManager messageManager;

        /// <summary>
        /// SmartPart.
        /// </summary>
        private ISmartPart runningSmartPart;

        /// <summary>
        /// A value indicating the StartPage smart part key.
        /// </summary>
        private readonly string startPageSmartPartKey = Guid.NewGuid().ToString();

        /// <summary>
        /// The shell workspace instance.
        /// </summary>
        private readonly IShellWorkspace shellWorkspace;
        #endregion


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentWorkItem" /> class.
        /// </summary>
        /// <param name="shellWorkItem">The shell work item. Injected by the Framework.</param>
        [InjectionConstructor]
        public ContentWorkItem([ServiceDependency] IShellWorkItem shellWorkItem)
        {
            #region parameter checking
            // The recording scope wraps the whole constructor, so the trace covers both the normal
            // path and the failure path below.
            using (DmsRecorder.RecordScope(Reasons.FrameworkInternal, ContentWorkItemModule.Constructor, null, Namespace.TraceCategory, this))
            {
                #endregion

                try
                {
				    // The workspace is read once here and kept for the item's lifetime; Show and
				    // Close in later methods all use this instance rather than asking the shell
				    // work item again.
				    shellWorkspace = shellWorkItem.Shell;
                }
                catch (NullReferenceException exep)
                {
                    // Only a NullReferenceException is caught, which is what a null shellWorkItem
                    // produces on the property access above; any other exception leaves the
                    // constructor unrecorded here and unwrapped.
                    DmsRecorder.RecordError(Reasons.InternalComponentError, ContentWorkItemModule.Constructor, Namespace.TraceCategory, exep);

                    // The original exception is kept as the inner exception, so the log entry
                    // above and the thrown error point to the same cause.
                    throw new DmsAppComponentsWorkflowException(
                        "ContentWorkItem could not be created!", exep);
                }

            }
        }
        #endregion


        #region Methods

        /// <summary>
        /// Overrides the OnInitialized method 
        /// </summary>
        protected override void OnInitialized()
        {
            #region parameter checking
            using (DmsRecorder.RecordScope(Reasons.FrameworkInternal, ContentWorkItemModule.OnInitialized, null, Namespace.TraceCategory, this))
            {
                #endregion

                try
                {
                    // The base initialization runs first, so the registration below happens only
                    // on a work item whose own setup has completed without throwing.
                    base.OnInitialized();
             
                    // From here on, code that resolves IContentManager from this services
                    // collection gets this instance; OnTerminated removes exactly this type key
                    // again.
                    Services.RegisterDependency(typeof(IContentManager), this);
                }
                catch (Exception exep)
                {
                    #region exception handling

                    DmsRecorder.RecordError(Reasons.InternalComponentError, ContentWorkItemModule.OnInitialized, Namespace.TraceCategory, exep);

                    // System exceptions are rethrown as they are, and an exception that is already
                    // a DmsAppComponentsWorkflowException is rethrown without a second wrapper;
                    // every other exception is wrapped once with a message naming the failed step.
                    if (DmsExceptionHelper.IsSystemException(exep)) throw;

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(exep)) throw;

                    throw new DmsAppComponentsWorkflowException("ContentWorkItem could not be initialized!", exep);

                    #endregion
                }
            }
        }

        /// <summary>
        /// Overrides the OnTerminated method
        /// </summary>
        protected override void OnTerminated()
        {
            #region parameter checking
            using (DmsRecorder.RecordScope(Reasons.FrameworkInternal, ContentWorkItemModule.OnTerminated, null, Namespace.TraceCategory, this))
            {
                #endregion

                try
                {
                    // The key holds the same type and a null id, matching the registration made in
                    // OnInitialized, and it is removed before the base termination runs.
                    Services.UnregisterDependency(new DependencyResolutionLocatorKey(typeof(IContentManager), null));
                    base.OnTerminated();
                }
                catch (Exception exep)
                {
                    #region exception handling

                    // Same recording and rethrow rules as in OnInitialized, with the message
                    // naming termination.
                    DmsRecorder.RecordError(Reasons.InternalComponentError, ContentWorkItemModule.OnTerminated, Namespace.TraceCategory, exep);

                    if (DmsExceptionHelper.IsSystemException(exep)) throw;

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(exep)) throw;

                    throw new DmsAppComponentsWorkflowException("ContentWorkItem could not be terminated!", exep);

                    #endregion
                }
            }
        }

        /// <summary>
        /// Method is called to start the process for the workitem. 
        /// This method is called later after the workitem is initialized and 
        /// activation of the workitem will be occurred!
        /// </summary>
        protected override void OnRunStarted()
        {
            #region parameter checking
            // The framework calls this after initialization; everything here, including the
            // environment check, therefore runs each time the item is started rather than at
            // construction.
            using (DmsRecorder.RecordScope(Reasons.FrameworkInternal, ContentWorkItemModule.OnRunStarted, null, Namespace.TraceCategory, this))
            {
                #endregion

                // Any failure here, including failures to obtain a service through the lazy
                // properties, ends in the catch block below and is wrapped by the same rules as
                // initialization.
                try
                {
                    // Check for valid Environment
                    var transferResult = MasterDataTransferManager.CheckValidEnvironmentForMasterDataTransfer(false);

                    // Testing environment status              
                    if (transferResult.ResultCode != ResultCode.NoErrors)
                    {
                        // A fresh collection is created for each failed check and filled from the
                        // transfer result on the next line, so earlier messages never leak into
                        // it.
                        var messageCollection = MessageManager.CreateMessageCollection();

                        transferResult.GetMessageCollection(messageCollection);

                        // Messages are shown only when something was reported and a user session
                        // exists; in an unattended run, for example a scheduled task, nothing is
                        // displayed and the code goes straight to the shutdown steps.
                        if (messageCollection.Count > 0 && Environment.UserInteractive)
                        {
                            // Show messages
                            MessageManager.Show(this, messageCollection);
                        }

                        // signal the program to close the shell
                        ((WorkItem)RootWorkItem).State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.RootWorkItem.RootWorkItemForceShutdown"] = true;

                        // The forced-shutdown flag is written to the root work item before this
                        // call, so it is already set when the shell closes; in this branch
                        // runningSmartPart is still null, so CloseShell skips closing the start
                        // page.
                        CloseShell();
                    } 
                    else
                    {
                        // The base run start is reached only when the environment check reported
                        // no errors.
                        base.OnRunStarted();

                        // Do we have help
                        State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.ContentWorkItem.ShowHelp"] = CommandLineManager.ShowHelp();

                        // Create startpage
                        runningSmartPart = SmartPartManager.AddNewSmartPart(startPageSmartPartKey, "Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.StartPageView", this);

                        // back to the shell
                        shellWorkspace.Show(runningSmartPart);
                    }
                }
                catch (Exception exep)
                {
                    #region exception handling

                    // Same recording and rethrow rules as initialization, with the message naming
                    // the run.
                    DmsRecorder.RecordError(Reasons.InternalComponentError, ContentWorkItemModule.OnRunStarted, Namespace.TraceCategory, exep);

                    if (DmsExceptionHelper.IsSystemException(exep)) throw;

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(exep)) throw;

                    throw new DmsAppComponentsWorkflowException("ContentWorkItem could not be run!", exep);

                    #endregion
                }
            }
        }

        /// <summary>
        /// Starts the master data transfer wizard.
        /// </summary>
        /// <param name="workspace">The target workspace. Can be set on <c>null</c>.</param>
        public void StartMasterDataTransferWizard(IWorkspace workspace)
        {
            #region parameter checking
            // The workspace argument goes to the wizard unchanged, including null.
            using (DmsRecorder.RecordScope(Reasons.FrameworkInternal, ContentWorkItemModule.StartMasterDataTransferWizard, null, Namespace.TraceCategory, this))
            {
                #endregion

                // Each call adds a new child work item under the same fixed id, and the wizard
                // runs in the workspace the caller supplied.
                try
                {
                    // Create new work item
                    var workItem = WorkItems.AddNew<MasterDataTransferWizardWorkItem>("Torderel.PeldeRel.AppComponents.MasterDataTransfer.MasterDataTransferWizardWorkItem");

                    // Start wizard in content workspace.
                    workItem.RunWizard(workspace);
                }
                catch (Exception exep)
                {
                    #region exception handling

                    // Unlike the lifecycle methods, this one and the two after it wrap into
                    // DmsAppComponentsPrivateInterfaceException, and an exception already of that
                    // type is rethrown as it is.
                    DmsRecorder.RecordError(Reasons.InternalComponentError, ContentWorkItemModule.StartMasterDataTransferWizard, Namespace.TraceCategory, exep);

                    if (DmsExceptionHelper.IsSystemException(exep)) throw;

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsPrivateInterfaceException>(exep)) throw;

                    // The wizard failure is wrapped once here, with the original exception kept as
                    // the inner one.
                    throw new DmsAppComponentsPrivateInterfaceException("Starting master data transfer failed!", exep);

                    #endregion
                }
            }
        }

        /// <summary>
        /// Starts the command line help.
        /// </summary>
        /// <param name="workspace">The target workspace. Can be set on <c>null</c>.</param>
        public void StartCommandLineHelp(IWorkspace workspace)
        {
            #region parameter checking
            using (DmsRecorder.RecordScope(Reasons.FrameworkInternal, ContentWorkItemModule.StartCommandLineHelp, null, Namespace.TraceCategory, this))
            {
                #endregion

                try
                {
                    // The help is a dialog, so it is opened only in an interactive session;
                    // without one there is no user to read it.
                    if (Environment.UserInteractive == true)
                    {
                        // Create new work item
                        var myWorkItem = WorkItems.AddNew<CommandLineHelpWorkItem>("Torderel.PeldeRel.AppComponents.MasterDataTransfer.CommandLineHelpWorkItem");

                        // Start help in content workspace.
                        myWorkItem.RunCommandLineHelp(workspace);
                    }
                    else
                    {
                        // signal the program to close the shell
                        DmsRecorder.RecordError(Reasons.InternalComponentError, ContentWorkItemModule.StartCommandLineHelp, Namespace.TraceCategory, "StartCommandLineHelp: No dialog for commandlinehelp! -- Aufgabenplanung/ohne Oberfläche");
                        ((WorkItem)RootWorkItem).State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.RootWorkItem.RootWorkItemForceShutdown"] = true;
                        // In the unattended branch an error is recorded and the same
                        // forced-shutdown flag as in OnRunStarted is set before the shell is
                        // closed, so asking for help without a user ends the run.
                        CloseShell();
                    }
                }
                catch (Exception exep)
                {
                    #region exception handling

                    // Same recording and rethrow rules as StartMasterDataTransferWizard, with the
                    // message naming the help.
                    DmsRecorder.RecordError(Reasons.InternalComponentError, ContentWorkItemModule.StartCommandLineHelp, Namespace.TraceCategory, exep);

                    if (DmsExceptionHelper.IsSystemException(exep)) throw;

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsPrivateInterfaceException>(exep)) throw;

                    throw new DmsAppComponentsPrivateInterfaceException("Starting command line help failed!", exep);

                    #endregion
                }
            }
        }
        
        /// <summary>
        /// Closes the shell workspace
        /// </summary>
        public void CloseShell()
        {
            #region parameter checking
            using (DmsRecorder.RecordScope(Reasons.FrameworkInternal, ContentWorkItemModule.CloseShell, null, Namespace.TraceCategory, this))
            {
                #endregion

                try
                {
                    // Without a user session the shutdown handler is called directly, so no window
                    // or error message can appear; the start page and shell workspace are not
                    // closed one by one in that case.
                    if (Environment.UserInteractive == false)
                    {
                        // if no UI, we DONT wanna show a windows _or_ winforms exception message -> shut down directly
                        DmsMasterDataTransferUnhandledExceptionHandler.ShutDown(0,ContentWorkItemModule.CloseShell,Namespace.TraceCategory);
                    }
                    else
                    {
                        // runningSmartPart stays null when the environment check failed before the
                        // start page was created, so this check lets CloseShell be used from both
                        // paths of OnRunStarted.
                        if (runningSmartPart != null)
                        {
                            // The start page is closed in the workspace before the shell itself is
                            // closed through the presentation manager.
                            shellWorkspace.Close(runningSmartPart);
                        }
                        
                        PresentationManager.CloseShell(shellWorkspace);
                    }
                }
                catch (Exception exep)
                {
                    #region exception handling

                    // Same recording and rethrow rules as StartMasterDataTransferWizard, with the
                    // message naming the close.
                    DmsRecorder.RecordError(Reasons.InternalComponentError, ContentWorkItemModule.CloseShell, Namespace.TraceCategory, exep);

                    if (DmsExceptionHelper.IsSystemException(exep)) throw;

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsPrivateInterfaceException>(exep)) throw;

                    throw new DmsAppComponentsPrivateInterfaceException("Closing shell workspace failed!", exep);

                    #endregion
                }
            }
        }
        #endregion


        #region Properties

        /// <summary>
        /// Gets the smart part manager.
        /// </summary>
        /// <value>The smart part manager.</value>
        private ISmartPartManager SmartPartManager
        {
            get
            {
                try
                {
                    // The service is looked up on first use and stored in the field; a null result
                    // is not stored, so the lookup is repeated on the next access.
                    return smartPartManager ?? (smartPartManager = Services.Get<ISmartPartManager>(true));
                }
                catch (Exception exep)
                {
                    #region exception handling

                    // Failures while resolving the service are recorded and wrapped into
                    // DmsAppComponentsWorkflowException, with system exceptions and exceptions
                    // already of that type rethrown unchanged.
                    DmsRecorder.RecordError(Reasons.InternalComponentError, ContentWorkItemModule.GetSmartPartManager, Namespace.TraceCategory, exep);

                    if (DmsExceptionHelper.IsSystemException(exep)) throw;

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(exep)) throw;

                    throw new DmsAppComponentsWorkflowException("SmartPartManager could not be created!", exep);

                    #endregion
                }
            }
        }

        /// <summary>
        /// Gets the presentation manager.
        /// </summary>
        /// <value>The presentation manager.</value>
        private IPresentationManager PresentationManager
        {
            get
            {
                try
                {
                    // Resolved lazily like SmartPartManager; CloseShell uses it only in
                    // interactive sessions.
                    return presentationManager ?? (presentationManager = Services.Get<IPresentationManager>(true));
                }
                catch (Exception exep)
                {
                    #region exception handling

                    DmsRecorder.RecordError(Reasons.InternalComponentError, ContentWorkItemModule.GetPresentationManager, Namespace.TraceCategory, exep);

                    if (DmsExceptionHelper.IsSystemException(exep)) throw;

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(exep)) throw;

                    throw new DmsAppComponentsWorkflowException("PresentationManager could not be created!", exep);

                    #endregion
                }
            }
        }

        /// <summary>
        /// Gets the commandline manager.
        /// </summary>
        /// <value>The commandline manager.</value>
        private ICommandLineManager CommandLineManager
        {
            get
            {
                try
                {
                    // Resolved lazily on the first read, which happens in OnRunStarted only after
                    // the environment check has passed.
                    return commandLineManager ?? (commandLineManager = Services.Get<ICommandLineManager>(true));
                }
                catch (Exception exep)
                {
                    #region exception handling

                    DmsRecorder.RecordError(Reasons.InternalComponentError, ContentWorkItemModule.GetCommandLineManager, Namespace.TraceCategory, exep);

                    if (DmsExceptionHelper.IsSystemException(exep)) throw;

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(exep)) throw;

                    throw new DmsAppComponentsWorkflowException("CommandLineManager could not be created!", exep);

                    #endregion
                }
            }
        }

        /// <summary>
        /// Gets the master data transfer manager.
        /// </summary>
        /// <value>The master data transfer manager.</value>
        private IMasterDataTransferManager MasterDataTransferManager
        {
            get
            {
                try
                {
                    // This is the first service read in OnRunStarted, so a lookup failure here
                    // stops the run before anything is shown.
                    return masterDataTransferManager ?? (masterDataTransferManager = Services.Get<IMasterDataTransferManager>(true));
                }
                catch (Exception exep)
                {
                    #region exception handling

                    DmsRecorder.RecordError(Reasons.InternalComponentError, ContentWorkItemModule.GetMasterDataTransferManager, Namespace.TraceCategory, exep);

                    if (DmsExceptionHelper.IsSystemException(exep)) throw;

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(exep)) throw;

                    throw new DmsAppComponentsWorkflowException("MasterDataTtransferManager could not be created!", exep);

                    #endregion
                }
            }
        }

        /// <summary>
        /// Gets the message manager.
        /// </summary>
        /// <value>The message manager.</value>
        private IMessageManager MessageManager
        {
            get
            {
                try
                {
                    // Resolved lazily and used in OnRunStarted only when the environment check
                    // reports errors.
                    return messageManager ?? (messageManager = Services.Get<IMessageManager>(true));
                }
                catch (Exception exep)
                {
                    #region exception handling

                    DmsRecorder.RecordError(Reasons.InternalComponentError, ContentWorkItemModule.GetMessageManager, Namespace.TraceCategory, exep);

                    if (DmsExceptionHelper.IsSystemException(exep)) throw;

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(exep)) throw;

                    throw new DmsAppComponentsWorkflowException("MessageManager could not be created!", exep);

                    #endregion
                }
            }
        }

        #endregion
    }
}
