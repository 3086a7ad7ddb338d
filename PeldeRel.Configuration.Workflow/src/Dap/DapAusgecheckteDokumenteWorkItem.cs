/*
 * Opens the checked-out documents view inside an injected deck workspace. On the first run it
 * creates one smart part, and every later run reuses it. Running calls Activate, and OnActivated
 * then hands the stored smart part to the workspace. Showing it therefore depends on OnRunStarted
 * having set the smart part first.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using PeldeRel.Configuration.Interface.OpCodes;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Workflow.Dap
{
    [WorkItem("PeldeRel.Configuration.Workflow.DapAusgecheckteDokumenteWorkItem")]
    public sealed class DapAusgecheckteDokumenteWorkItem : UIWorkItem
    {
        #region Fields

        /// <summary>
        /// Resolved by the named dependency key. It is only read in OnActivated, where a null value
        /// makes the show step a no-op.
        /// </summary>
        private readonly IWorkspace deckWorkspace;
        /// <summary>
        /// Set lazily on the first run and kept for the life of the work item, so repeated runs
        /// show the same view instance.
        /// </summary>
        private ISmartPart smartPart;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DapAusgecheckteDokumenteWorkItem"/> class.
        /// </summary>
        /// <param name="deckWorkspace">The deck workspace.</param>
        public DapAusgecheckteDokumenteWorkItem([Dependency(Name = "DependencyResolutionLocatorKey.deckWorkspaceConfiguration")] IWorkspace deckWorkspace)
        {
            this.deckWorkspace = deckWorkspace;
        }

        #endregion

        #region Overrided methods

        /// <summary>
        /// Called when [run started].
        /// </summary>
        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItemExecution, KonfigToolWorkflowModule.DapAusgecheckteDokumenteWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();

                // The null guard stops a second run from registering another smart part. The same
                // fixed string serves as both its id and its view type.
                if (smartPart == null)
                    smartPart = Services.Get<ISmartPartManager>().AddNewSmartPart(
                                                                                    "PeldeRel.Configuration.Presentation.DapAusgecheckteDokumenteView",
                                                                                    "PeldeRel.Configuration.Presentation.DapAusgecheckteDokumenteView",
                                                                                    this
                                                                                 );
                // Activation runs OnActivated, which does the actual showing.
                Activate();
            }
        }

        /// <summary>
        /// Called when [activated].
        /// </summary>
        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope(Reasons.WorkItemExecution, KonfigToolWorkflowModule.DapAusgecheckteDokumenteWorkItem, "OnActivated", "PeldeRel.Configuration", this))
            {
                base.OnActivated();
                // The null-conditional call skips showing when no deck workspace was injected.
                deckWorkspace?.Show(smartPart);
            }
        }

        #endregion
    }
}
