/*
 * Exposes the notification settings (scheduled entries, tickable filters, a file type and a
 * keep-on-top flag) both as WorkItem state and as INotifyPropertyChanged properties for binding.
 * GetData loads the entries and filters once from the INotificationSettingsManager service, then
 * publishes the cached lists into WorkItem.State on every call. Each [State] property has a
 * [StateChanged] handler, run on the UI thread, that passes the incoming state value back through
 * the property setter, and the setter raises PropertyChanged. Services and the action source host
 * are looked up from the WorkItem on first access and cached in fields.
 */
#region

using Torderel.Arbeitsplatz.Core.EventModel;
using Torderel.Arbeitsplatz.IEO.UserManagement;
using PeldeRel.Notification.Interface;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Collections;
using Torderel.Framework.Controls;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.ExceptionModel;
using Torderel.Framework.MicroKernel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.WorkItemModel;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

#endregion

namespace PeldeRel.Notification.Presentation
{
    /// <summary>
    /// Class SettingsController.
    /// </summary>
    public class SettingsController : Controller, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Cached by ActionSourceHost on the first successful lookup; it stays null, and the search
        /// is repeated, until a host is found.
        /// </summary>
        private IActionSourceHost actionSourceHost;
        /// <summary>
        /// Scheduled notification entries; GetData fills them on its first call, and state changes
        /// replace them afterwards.
        /// </summary>
        private IList<object> settingsSchedulerPresentationData;
        private IList<ISchedulerFilter> filter;
        private INotificationSettingsManager notificationSettingsManager;
        private string fileType;
        private bool settingsTopmost;
        /// <summary>
        /// True until GetData has read from the settings manager once; after that GetData only
        /// republishes the cached lists.
        /// </summary>
        private bool firstTime = true;
        private IApplicationUser applicationUser;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the action source host.
        /// </summary>
        /// <value>The action source host.</value>
        internal IActionSourceHost ActionSourceHost
        {
            get
            {
                using (var tracer = Tracer.TraceMethod(Level.All))
                {

                    // Walks from this controller's WorkItem up through its parents and takes the
                    // host from the nearest work item that holds exactly one IActionSourceHost. A
                    // work item with none, or with two or more, is skipped, and the loop stops as
                    // soon as a host is set.
                    if (this.actionSourceHost == null)
                    {
                        WorkItem tmpWorkItem = this.WorkItem;
                        while (tmpWorkItem != null && this.actionSourceHost == null)
                        {
                            ICollection<IActionSourceHost> tmpActionSources =
                                tmpWorkItem.Items.FindByType<IActionSourceHost>();
                            // For example, if the controller's own work item holds two hosts and
                            // its parent holds one, the parent's host is chosen.
                            if (tmpActionSources.Count == 1)
                            {
                                IEnumerator<IActionSourceHost> tmpEnumerator = tmpActionSources.GetEnumerator();
                                tmpEnumerator.MoveNext();
                                this.actionSourceHost = tmpEnumerator.Current;
                            }

                            // Reaching a work item without a parent ends the loop with the field
                            // still null, so null is returned and the walk is repeated on the next
                            // access.
                            tmpWorkItem = tmpWorkItem.Parent;
                        }
                    }

                    tracer.SetMethodReturnValue(this.actionSourceHost);
                    return this.actionSourceHost;
                }
            }
        }

        /// <summary>
        /// Gets the application user.
        /// </summary>
        /// <value>The system user.</value>
        public IApplicationUser ApplicationUser
        {
            get
            {
                using (var tracer = Tracer.TraceMethod(Level.All))
                {

                    // Fetched from the WorkItem services on first access and reused afterwards; if
                    // the service returns null, the lookup is repeated on the next access.
                    if (this.applicationUser == null)
                    {
                        this.applicationUser = this.WorkItem.Services.Get<IApplicationUser>();
                    }

                    tracer.SetMethodReturnValue(this.applicationUser);
                    return this.applicationUser;
                }
            }
        }

        /// <summary>
        /// Gets the notification settings manager.
        /// </summary>
        /// <value>The notification settings manager.</value>
        public INotificationSettingsManager NotificationSettingsManager
        {
            get
            {
                using (var tracer = Tracer.TraceMethod(Level.All))
                {
                    // Same lazy pattern: the manager is resolved once from the WorkItem services,
                    // and GetData relies on it during its first call.
                    if (this.notificationSettingsManager == null)
                    {
                        this.notificationSettingsManager = this.WorkItem.Services.Get<INotificationSettingsManager>();
                    }

                    tracer.SetMethodReturnValue(this.notificationSettingsManager);
                    return this.notificationSettingsManager;
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised by every state property setter. The property name passed is the state key for the
        /// scheduled objects and the topmost flag, but the literal "Filter" or "FileType" for the
        /// other two.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region State properties

        /// <summary>
        /// Gets or sets the settings scheduler presentation data.
        /// </summary>
        /// <value>The settings scheduler presentation data.</value>
        [State(StateKeys.StateSettingsSchedulerScheduledObject)]
        public IList<object> SettingsSchedulerPresentationData
        {
            get
            {
                using (var tracer = Tracer.TraceMethod(Level.All))
                {

                    tracer.SetMethodReturnValue(this.settingsSchedulerPresentationData);
                    return this.settingsSchedulerPresentationData;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.All, value))
                {

                    // The setter accepts null and always notifies, even when the same list is
                    // assigned again.
                    this.settingsSchedulerPresentationData = value;
                    var tmpHandler = this.PropertyChanged;
                    if (tmpHandler != null)
                    {
                        tmpHandler(this, new PropertyChangedEventArgs(StateKeys.StateSettingsSchedulerScheduledObject));
                    }
                }
            }
        }

        /// <summary>
        /// Called when [settings scheduler presentation data changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Torderel.Framework.StateModel.StateChangedEventArgs"/> instance containing the event data.</param>
        [StateChanged(StateKeys.StateSettingsSchedulerScheduledObject, ThreadOption.UserInterface)]
        public void OnSettingsSchedulerPresentationDataChanged(object sender, StateChangedEventArgs e)
        {
            using (Tracer.TraceMethod(Level.All, sender, e))
            {

                if (e != null)
                {
                    // The as cast turns any value that isn't an IList<object> into null, and the
                    // setter then stores that null.
                    this.SettingsSchedulerPresentationData =
                        e.NewValue as IList<object>;
                }
            }
        }

        /// <summary>
        /// Gets or sets the settings topmost.
        /// </summary>
        /// <value>The settings topmost.</value>
        [State(StateKeys.StateSettingsSchedulerTopmost)]
        public bool SettingsTopmost
        {
            get
            {
                using (var tracer = Tracer.TraceMethod(Level.All))
                {

                    tracer.SetMethodReturnValue(this.settingsTopmost);
                    return this.settingsTopmost;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.All, value))
                {

                    // Like the other setters, it notifies on every assignment, not only when the
                    // flag actually changes.
                    this.settingsTopmost = value;
                    var tmpHandler = this.PropertyChanged;
                    if (tmpHandler != null)
                    {
                        tmpHandler(this, new PropertyChangedEventArgs(StateKeys.StateSettingsSchedulerTopmost));
                    }
                }
            }
        }

        /// <summary>
        /// Called when [settings topmost changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Torderel.Framework.StateModel.StateChangedEventArgs"/> instance containing the event data.</param>
        [StateChanged(StateKeys.StateSettingsSchedulerTopmost, ThreadOption.UserInterface)]
        public void OnSettingsTopmostChanged(object sender, StateChangedEventArgs e)
        {
            using (Tracer.TraceMethod(Level.All, sender, e))
            {

                if (e != null)
                {
                    // This is an unboxing cast, so the state value must be a boxed bool; null or
                    // any other type makes the cast throw.
                    this.SettingsTopmost = (bool)e.NewValue;
                }
            }
        }

        /// <summary>
        /// Gets or sets the filter.
        /// </summary>
        /// <value>The filter.</value>
        [State(StateKeys.StateSettingsSchedulerFilter)]
        public IList<ISchedulerFilter> Filter
        {
            get
            {
                using (var tracer = Tracer.TraceMethod(Level.All))
                {

                    tracer.SetMethodReturnValue(this.filter);
                    return this.filter;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.All, value))
                {

                    // A null list is replaced by a new empty list, so Filter never returns null
                    // once the setter has run. For example, a state value of the wrong type
                    // arrives here as null and leaves an empty filter list.
                    this.filter = value ?? new List<ISchedulerFilter>();
                    var tmpHandler = this.PropertyChanged;
                    if (tmpHandler != null)
                    {
                        tmpHandler(this, new PropertyChangedEventArgs("Filter"));
                    }
                }
            }
        }

        /// <summary>
        /// Called when [settings scheduler filter data changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Torderel.Framework.StateModel.StateChangedEventArgs"/> instance containing the event data.</param>
        [StateChanged(StateKeys.StateSettingsSchedulerFilter, ThreadOption.UserInterface)]
        public void OnSettingsSchedulerFilterDataChanged(object sender, StateChangedEventArgs e)
        {
            using (Tracer.TraceMethod(Level.All, sender, e))
            {

                if (e != null)
                {
                    this.Filter = e.NewValue as IList<ISchedulerFilter>;
                }
            }
        }

        /// <summary>
        /// Gets or sets the file type.
        /// </summary>
        /// <value>The file type.</value>
        [State(StateKeys.FileType)]
        public string FileType
        {
            get
            {
                using (var tracer = Tracer.TraceMethod(Level.All))
                {

                    tracer.SetMethodReturnValue(this.fileType);
                    return this.fileType;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.All, value))
                {

                    // Null is ignored: the previous file type stays and no PropertyChanged is
                    // raised. A non-string state value, which the as cast in FileTypeChanged turns
                    // into null, therefore changes nothing.
                    if (value != null)
                    {
                        this.fileType = value;
                        var tmpHandler = this.PropertyChanged;
                        if (tmpHandler != null)
                        {
                            tmpHandler(this, new PropertyChangedEventArgs("FileType"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Files the type changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Torderel.Framework.StateModel.StateChangedEventArgs"/> instance containing the event data.</param>
        [StateChanged(StateKeys.FileType, ThreadOption.UserInterface)]
        public void FileTypeChanged(object sender, StateChangedEventArgs e)
        {
            using (Tracer.TraceMethod(Level.All, sender, e))
            {

                if (e != null)
                {
                    this.FileType = e.NewValue as string;
                }
            }
        }

        #endregion

        #region Komponentenereignisse

        /// <summary>
        /// Gets the data.
        /// </summary>
        public void GetData()
        {
            using (Tracer.TraceMethod(Level.All))
            {

                // On the first call the lists are read from the settings manager straight into the
                // fields, bypassing the setters. No PropertyChanged is raised, and Filter's
                // null-to-empty rule isn't applied to this load.
                if (this.firstTime)
                {
                    this.settingsSchedulerPresentationData = this.NotificationSettingsManager.ReadData();
                    this.filter = this.NotificationSettingsManager.Filter;
                    // Clearing the flag makes later calls skip the manager, so this controller
                    // never reads the manager's data again.
                    this.firstTime = false;
                }

                // Every call republishes the current field values under their state keys, filters
                // first and then scheduled objects. After the first call, the fields may hold
                // lists that arrived through the state handlers.
                this.WorkItem.State[StateKeys.StateSettingsSchedulerFilter] = this.filter;
                this.WorkItem.State[StateKeys.StateSettingsSchedulerScheduledObject] =
                    this.settingsSchedulerPresentationData;
            }
        }

        #endregion
    }
}
