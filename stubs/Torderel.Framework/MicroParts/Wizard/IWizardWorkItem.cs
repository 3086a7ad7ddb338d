/*
 * Stand-in for the host framework's wizard micropart (Torderel.Framework.MicroParts.Wizard
 * .IWizardWorkItem): a work item that leads the user through the views of its nodes, in the order
 * they are added, in a workspace. Leaving a step asks StepSelected (cancellable); finishing asks
 * WizardFinishing (cancellable), then shows the end page (the last node, when ShowEndPage) and,
 * when it is closed, fires WizardFinished; cancelling asks WizardCanceled. Without ShowStartPage
 * the first node is not shown.
 */
using System;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;

namespace Torderel.Framework.MicroParts.Wizard
{
    public interface IWizardWorkItem
    {
        WizardMode Mode { get; set; }

        IWorkspace Workspace { get; set; }

        bool ShowStartPage { get; set; }

        bool ShowEndPage { get; set; }

        event EventHandler<WizardCancelSelectionEventArgs> StepSelected;

        event EventHandler<WizardCancelSelectionEventArgs> WizardFinishing;

        event EventHandler<WizardCancelSelectionEventArgs> WizardCanceled;

        event EventHandler WizardFinished;

        WizardNode AddNode(string key, string caption, ISmartPart view, string description, WizardNodeState state);

        WizardNode GetNode(string key);

        void RunWizard();

        /// <summary>Goes to the node's step, as a click on Next does until it is reached.</summary>
        void SelectStep(WizardNode node);

        /// <summary>Finishes the wizard from the node's step, as a click on Finish there does.</summary>
        void FinishWizard(WizardNode node);
    }
}
