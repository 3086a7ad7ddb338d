/*
 * Stand-in implementation of the host's wizard micropart (see IWizardWorkItem): a view with the
 * current step's caption, description and view, and the buttons Back, Next, Finish and Cancel
 * (Close on the end page), shown in the workspace given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.MicroParts.Wizard
{
    [WorkItem(typeof(IWizardWorkItem))]
    public class WizardWorkItem : UIWorkItem, IWizardWorkItem
    {
        private readonly List<WizardNode> nodes = new List<WizardNode>();
        private WizardView view;
        private int current = -1;
        private bool onEndPage;

        public WizardMode Mode { get; set; }

        public IWorkspace Workspace { get; set; }

        public bool ShowStartPage { get; set; } = true;

        public bool ShowEndPage { get; set; }

        public event EventHandler<WizardCancelSelectionEventArgs> StepSelected;

        public event EventHandler<WizardCancelSelectionEventArgs> WizardFinishing;

        public event EventHandler<WizardCancelSelectionEventArgs> WizardCanceled;

        public event EventHandler WizardFinished;

        /// <summary>The step shown, or null.</summary>
        public WizardNode CurrentNode => current >= 0 && current < nodes.Count ? nodes[current] : null;

        private int FirstStep => ShowStartPage ? 0 : Math.Min(1, nodes.Count - 1);

        private int LastStep => ShowEndPage ? nodes.Count - 2 : nodes.Count - 1;

        public WizardNode AddNode(string key, string caption, ISmartPart smartPart, string description, WizardNodeState state)
        {
            var node = new WizardNode(key, caption, smartPart, description, state);
            nodes.Add(node);
            return node;
        }

        public WizardNode GetNode(string key)
        {
            return nodes.FirstOrDefault(node => node.Key == key);
        }

        public void RunWizard()
        {
            if (view == null)
            {
                view = new WizardView();
                view.Back.Click += (sender, e) => Back();
                view.Next.Click += (sender, e) => Next();
                view.Finish.Click += (sender, e) => FinishWizard(CurrentNode);
                view.Cancel.Click += (sender, e) => CancelOrClose();
                SmartParts.Add(view, "WizardView");
            }
            ShowStep(FirstStep);
            (Workspace ?? throw new InvalidOperationException("The wizard has no workspace.")).Show(view);
        }

        public void SelectStep(WizardNode node)
        {
            int target = nodes.IndexOf(node);
            while (current < target && !onEndPage)
            {
                int before = current;
                Next();
                if (current == before)
                    break;
            }
            if (target < current)
                ShowStep(target);
        }

        public void FinishWizard(WizardNode node)
        {
            var args = new WizardCancelSelectionEventArgs(node ?? CurrentNode);
            WizardFinishing?.Invoke(this, args);
            if (args.Cancel)
                return;
            if (ShowEndPage && nodes.Count > 0)
            {
                onEndPage = true;
                ShowStep(nodes.Count - 1);
            }
            else
            {
                WizardFinished?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Next()
        {
            if (current >= LastStep)
                return;
            var args = new WizardCancelSelectionEventArgs(CurrentNode);
            StepSelected?.Invoke(this, args);
            if (!args.Cancel)
                ShowStep(current + 1);
        }

        private void Back()
        {
            if (current > FirstStep)
                ShowStep(current - 1);
        }

        private void CancelOrClose()
        {
            if (onEndPage)
            {
                WizardFinished?.Invoke(this, EventArgs.Empty);
                return;
            }
            WizardCanceled?.Invoke(this, new WizardCancelSelectionEventArgs(CurrentNode));
        }

        private void ShowStep(int index)
        {
            if (index < 0 || index >= nodes.Count || view == null)
                return;
            current = index;
            WizardNode node = nodes[index];
            view.ShowStep(node.Caption, node.Description, WindowWorkspace.ControlOf(node.View));
            view.Back.Enabled = !onEndPage && current > FirstStep;
            view.Next.Enabled = !onEndPage && current < LastStep;
            view.Finish.Enabled = !onEndPage && current == LastStep;
            view.Cancel.Text = onEndPage ? "Schließen" : "Abbrechen";
        }
    }
}
