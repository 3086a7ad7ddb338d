/*
 * Shows a command-line help view and can shut the application down from it. RunCommandLineHelp
 * creates the help view under a per-instance key and shows it in the workspace the caller passes
 * in. OnButtonCloseClicked sets a force-shutdown flag in the root work item's state and then asks
 * the content manager to close the shell. Both service properties resolve their service on every
 * read and turn framework failures into logged workflow exceptions. The two public methods do the
 * same for framework failures in their own bodies.
 */
using System;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Diagnostics;
using Torderel.Auftrag.Interface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Service.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.OpCodes;

namespace Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.WorkItems
{
    class CommandLineHelpWorkItem : UIWorkItem, ICommandLineHelpWorkItem
    {
        #region private SmartPartInfo-Objects
        /// <summary>
        /// A new GUID per instance, so each help work item registers its view under its own key.
        /// </summary>
        private readonly string smartPartKey = Guid.NewGuid().ToString();
        /// <summary>
        /// Holds the view created by the latest RunCommandLineHelp call; each call replaces it.
        /// </summary>
        private ISmartPart runningSmartPart;
        #endregion

        #region Helper-Properties
        /// <summary>
        /// Helper SmartPartManager property. Try to get the current smartpart manager and
        /// eventually throws an exception in a failure case.
        /// </summary>
        /// <exception cref="DmsAppComponentsWorkflowException">is thrown when the smartpart manager could not be retrieved.</exception>
        private ISmartPartManager SmartPartManager
        {
            get
            {
                try
                {
                    // Resolved on every access, not cached. A FrameworkException is recorded and
                    // rethrown as a workflow exception.
                    return this.Services.Get<ISmartPartManager>(true);
                }
                catch (FrameworkException ex)
                {
                    DmsRecorder.RecordError(
                       Reasons.ApplicationFailed,
                       CommandLineHelpWorkItemModule.GetSmartPartManager,
                       Namespace.TraceCategory,
                       ex);
                    throw new DmsAppComponentsWorkflowException("SmartPartManager could not be created!", ex);
                }
            }
        }

        /// <summary>
        /// Helper ContentManager property. Try to get the current content manager and
        /// eventually throws an exception in a failure case.        
        /// </summary>
        /// <exception cref="DmsAppComponentsWorkflowException">is thrown when the content manager could not be retrieved.</exception>
        protected IContentManager ContentManager
        {
            get
            {
                try
                {
                    return this.Services.Get<IContentManager>(true);
                }
                catch (FrameworkException ex)
                {
                    DmsRecorder.RecordError(
                       Reasons.ApplicationFailed,
                       CommandLineHelpWorkItemModule.GetContentManager,
                       Namespace.TraceCategory,
                       ex);
                    throw new DmsAppComponentsWorkflowException("ContentManager could not be created!", ex);
                }
            }
        }
        #endregion

        #region ICommandLineHelpWorkItem Members
        /// <summary>
        /// Runs the command line help.
        /// </summary>
        /// <param name="workspace">IWorkspace object to show</param>
        /// <exception cref="DmsAppComponentsWorkflowException">Is thrown when running
        /// command line help failed.</exception>
        public void RunCommandLineHelp(IWorkspace workspace)
        {
            // Only FrameworkException is caught here. Other exceptions, including the workflow
            // exception thrown by the SmartPartManager property, propagate without being recorded
            // a second time.
            using (DmsRecorder.RecordScope(
                   Reasons.ApplicationFailed,
                   CommandLineHelpWorkItemModule.RunCommandLineHelp,
                   null,
                   Namespace.TraceCategory,
                   this))
            {

                try
                {
                    // The view is created from its full type-name string and is owned by this work
                    // item.
                    runningSmartPart = this.SmartPartManager.AddNewSmartPart(
                        smartPartKey,
                        "Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.CommandLineHelpView",
                        this);

                    // Shown without layout info, so the workspace's defaults decide how it looks.
                    workspace.Show(runningSmartPart);
                }
                catch (FrameworkException ex)
                {
                    DmsRecorder.RecordError(
                        Reasons.ApplicationFailed,
                        CommandLineHelpWorkItemModule.RunCommandLineHelp,
                        Namespace.TraceCategory,
                        ex);
                    throw new DmsAppComponentsWorkflowException("Running command line help failed!", ex);
                }
            }
        }

        #endregion
        /// <summary>
        /// Event for closing command line help.
        /// </summary>
        public void OnButtonCloseClicked()
        {
            using (DmsRecorder.RecordScope(
                Reasons.ApplicationFailed,
                CommandLineHelpWorkItemModule.OnCloseButtonClicked,
                null,
                Namespace.TraceCategory,
                this))
            {

                try
                {
                    // The flag is written before CloseShell, so it is already in the root state
                    // while the shell is closing.
                    RootWorkItem.State["Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.RootWorkItem.RootWorkItemForceShutdown"] = true;
                    // If the ContentManager lookup fails, its workflow exception is not a
                    // FrameworkException, so it escapes this catch and is recorded only once, in
                    // the property.
                    this.ContentManager.CloseShell();
                }
                catch (FrameworkException ex)
                {
                    DmsRecorder.RecordError(
                        Reasons.ApplicationFailed,
                        CommandLineHelpWorkItemModule.OnCloseButtonClicked,
                        Namespace.TraceCategory,
                        ex);
                    throw new DmsAppComponentsWorkflowException("Error while closing the command line help!", ex);
                }
            }
        }
    }
}
