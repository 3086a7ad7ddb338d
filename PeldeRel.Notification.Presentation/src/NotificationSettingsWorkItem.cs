/*
 * The notification settings (work item "PeldeRel.Notification.SettingsWorkItem"): it shows the
 * settings page in a window of the host's settings dialog and, while it runs, handles the page's
 * actions. Adding a notification creates a task in the schedule of the profile shown (named
 * "Benachrichtigung <n>", with a check of no filter yet) and runs the notification wizard on it; a
 * cancelled wizard takes the task out again. Editing runs the wizard on the task of the link, whose
 * schedule the wizard's pages change as they go; removing takes the task out of its schedule. The
 * wizard (the host's wizard micropart) shows the schedule page and then the filter page; finishing
 * it writes the GUIDs of the selected filters, comma-separated, into the task's check. After each
 * action the page shows the schedules anew; the dialog's OK saves them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PeldeRel.Notification.Interface;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.MicroParts.Wizard;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Notification.Presentation
{
    [WorkItem("PeldeRel.Notification.SettingsWorkItem")]
    public class NotificationSettingsWorkItem : UIWorkItem
    {
        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        [EventPublication("topic://IActionManager/RemoveActionContext")]
        public event EventHandler<ActionContextEventArgs> RemoveActionContext;

        private IEnumerable<ITaskScheduler> Schedulers =>
            (State[StateKeys.StateSettingsSchedulerScheduledObject] as IList<object> ?? new List<object>()).Cast<ITaskScheduler>();

        [ActionTarget("PeldeRel.Notification.Action.AddMonitoring")]
        public void AddMonitoring()
        {
            ITaskScheduler scheduler = Schedulers.FirstOrDefault(candidate => candidate.Type == (string)State[StateKeys.FileType]);
            if (scheduler == null)
                return;
            ITask task = scheduler.CreateTask("Benachrichtigung " + (scheduler.Tasks.Count + 1));
            task.CreateAction("IExecAction");
            if (!RunWizard(task, scheduler.Type))
                scheduler.RemoveTask(task);
            ShowSchedulers();
        }

        [ActionTarget("PeldeRel.Notification.Action.EditMonitoring")]
        public void EditMonitoring(ITask task)
        {
            ITaskScheduler scheduler = Schedulers.FirstOrDefault(candidate => candidate.Tasks.Contains(task));
            if (scheduler == null)
                return;
            RunWizard(task, scheduler.Type);
            ShowSchedulers();
        }

        [ActionTarget("PeldeRel.Notification.Action.RemoveMonitoring")]
        public void RemoveMonitoring(ITask task)
        {
            ITaskScheduler scheduler = Schedulers.FirstOrDefault(candidate => candidate.Tasks.Contains(task));
            if (scheduler == null)
                return;
            scheduler.RemoveTask(task);
            ShowSchedulers();
        }

        protected override void OnRunStarted()
        {
            ActivateActionContext?.Invoke(this, new ActionContextEventArgs(this));
            ISmartPart view = Services.Get<ISmartPartManager>().AddNewSmartPart(null, "PeldeRel.Notification.Smartpart.Settings", this);
            var window = new WindowWorkspace();
            Workspaces.Add(window, "SettingsWindow");
            window.Show(view, ((ISmartPartInfoProvider)view.PlatformObject).GetSmartPartInfo(typeof(WindowSmartPartInfo)));
            RemoveActionContext?.Invoke(this, new ActionContextEventArgs(this));
        }

        private void ShowSchedulers()
        {
            State[StateKeys.StateSettingsSchedulerScheduledObject] = State[StateKeys.StateSettingsSchedulerScheduledObject];
        }

        /// <summary>Runs the wizard on the task; true when it was finished.</summary>
        private bool RunWizard(ITask task, string fileType)
        {
            var wizardWorkItem = (WorkItem)Services.Get<IWorkItemManager>().GetWorkItem(this, typeof(IWizardWorkItem));
            var wizard = (IWizardWorkItem)wizardWorkItem;
            var action = task.Actions.OfType<IExecAction>().FirstOrDefault();
            var selected = (action?.Argument ?? string.Empty).Split(',').Where(Utilities.IsGuid).Select(Guid.Parse).ToList();
            IList<ISchedulerFilter> filters = Services.Get<INotificationSettingsManager>().Filter;
            foreach (ISchedulerFilter filter in filters)
                filter.IsSelected = selected.Contains(filter.Identifier);
            wizardWorkItem.State[StateKeys.StateSettingsSchedulerScheduledObject] = task;
            wizardWorkItem.State[StateKeys.StateSettingsSchedulerFilter] = filters;
            wizardWorkItem.Items.RegisterDependency(typeof(string), "isUserFile", fileType);
            wizardWorkItem.Items.AddNew<SettingsWizardPageController>();
            var smartParts = Services.Get<ISmartPartManager>();
            wizard.AddNode("Start", string.Empty, smartParts.AddNewSmartPart(null, "PeldeRel.Notification.Smartpart.FirstLastDummy", wizardWorkItem),
                           string.Empty, WizardNodeState.Hidden);
            wizard.AddNode("Condition", "Zeitplan", smartParts.AddNewSmartPart(null, "PeldeRel.Notification.Smartpart.SettingsWizardCondition", wizardWorkItem),
                           "Legen Sie fest, wann die Benachrichtigung ausgeführt wird.", WizardNodeState.Visible);
            wizard.AddNode("Filter", "Filter", smartParts.AddNewSmartPart(null, "PeldeRel.Notification.Smartpart.SettingsWizardFilter", wizardWorkItem),
                           "Wählen Sie die Filter, deren neue Dokumente gemeldet werden.", WizardNodeState.Visible);
            wizard.ShowStartPage = false;
            bool finished = false;
            using (var dialog = new Form { Text = "Benachrichtigung \"" + task.Name + "\"", ClientSize = new Size(700, 520), StartPosition = FormStartPosition.CenterParent,
                                           FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, ShowInTaskbar = false })
            {
                var deck = new DeckWorkspace { Dock = DockStyle.Fill };
                dialog.Controls.Add(deck);
                wizard.Workspace = deck;
                wizard.WizardFinished += (sender, e) =>
                {
                    finished = true;
                    dialog.Close();
                };
                wizard.WizardCanceled += (sender, e) => dialog.Close();
                wizard.RunWizard();
                dialog.ShowDialog();
            }
            if (finished && action != null)
                action.Argument = string.Join(",", filters.Where(filter => filter.IsSelected).Select(filter => filter.Identifier.ToString()));
            wizardWorkItem.Terminate();
            return finished;
        }
    }
}
