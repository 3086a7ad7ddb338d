/*
 * Controller of the pages of the notification wizard (schedule and filters): the notification
 * (task) being edited and the filters it can check, as its work item's state holds them. A change
 * of either state value passes through the property, which raises PropertyChanged under the state
 * key. The pages reach the wizard's work item as a UIWorkItem.
 */
using System.Collections.Generic;
using System.ComponentModel;
using PeldeRel.Notification.Interface;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;

namespace PeldeRel.Notification.Presentation
{
    public class SettingsWizardPageController : Controller, INotifyPropertyChanged
    {
        private ITask settingsSchedulerPresentationData;
        private IList<ISchedulerFilter> filter;

        public event PropertyChangedEventHandler PropertyChanged;

        public new UIWorkItem WorkItem => (UIWorkItem)base.WorkItem;

        [State(StateKeys.StateSettingsSchedulerScheduledObject)]
        public ITask SettingsSchedulerPresentationData
        {
            get { return settingsSchedulerPresentationData; }
            set
            {
                using (Tracer.TraceMethod(Level.All, value))
                {
                    settingsSchedulerPresentationData = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(StateKeys.StateSettingsSchedulerScheduledObject));
                }
            }
        }

        [State(StateKeys.StateSettingsSchedulerFilter)]
        public IList<ISchedulerFilter> Filter
        {
            get { return filter; }
            set
            {
                using (Tracer.TraceMethod(Level.All, value))
                {
                    filter = value ?? new List<ISchedulerFilter>();
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(StateKeys.StateSettingsSchedulerFilter));
                }
            }
        }

        [StateChanged(StateKeys.StateSettingsSchedulerScheduledObject, ThreadOption.UserInterface)]
        public void OnSettingsSchedulerPresentationDataChanged(object sender, StateChangedEventArgs e)
        {
            SettingsSchedulerPresentationData = e.NewValue as ITask;
        }

        [StateChanged(StateKeys.StateSettingsSchedulerFilter, ThreadOption.UserInterface)]
        public void OnFilterChanged(object sender, StateChangedEventArgs e)
        {
            Filter = e.NewValue as IList<ISchedulerFilter>;
        }
    }
}
