/*
 * Keeps a controller-side copy of the office integration configuration state so the view can bind
 * to it and be told of each change. Shared state arrives through the StateChanged handlers, whose
 * attribute asks for the user interface thread. Each handler passes the new value through a typed
 * cast and hands it to the matching property setter. Each setter drops null, stores the value and
 * raises PropertyChanged with the state key string, not the CLR property name, as the property
 * name. The new, remove and reset handlers keep no value and only forward their key, while
 * ActionSourceHost is looked up on first use by searching the work item chain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;

namespace PeldeRel.Configuration.Presentation.OfficeIntegration
{
    /// <summary>
    /// Presents the table of office integration profiles. Responsible for updating the other presenters when
    /// a selected profile has been changed.
    /// </summary>
    public sealed class OfficeIntegrationStandardController : Controller, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// The constructor does no work. The profile lists start as empty lists through their field
        /// initializers, while the selections, application, send mode and invalid profile
        /// dictionary start as null until a state change arrives.
        /// </summary>
        public OfficeIntegrationStandardController()
        {
        }

        // Field contains a list of all available office integration profiles for archive
        private IList<OiProfileArchive> oiProfileArchivesList = new List<OiProfileArchive>();

        // Field contains a list of all available office integration profiles for archive mail
        private IList<OiProfileArchiveMail> oiProfileArchivesMailList = new List<OiProfileArchiveMail>();

        // Field contains a list of all available office integration profiles for add
        private IList<OiProfileAdd> oiProfileAddList = new List<OiProfileAdd>();

        // Field contains a list of all available office integration profiles for insert
        private IList<OiProfileInsert> oiProfileInsertList = new List<OiProfileInsert>();

        // Field contains a list of all available office integration profiles for query
        private IList<OiProfileQuery> oiProfileQueryList = new List<OiProfileQuery>();

        // Local variable to hold current value of action source host
        private IActionSourceHost actionSourceHost;
        // Local variables to hold current selected profile
        private OiProfileArchive oiProfileArchiveSelectedItem;
        /// <summary>
        /// These selections start as null. Because each setter ignores null, a selection can only
        /// be replaced by another profile, never cleared back to null through the properties or
        /// handlers below.
        /// </summary>
        private OiProfileArchiveMail oiProfileArchiveMailSelectedItem;
        private OiProfileAdd oiProfileAddSelectedItem;
        private OiProfileInsert oiProfileInsertSelectedItem;
        private OiProfileQuery oiProfileQuerySelectedItem;
        /// <summary>
        /// Application name and send mode follow the same rule: null until the first non-null value
        /// is set, and never reset to null afterwards.
        /// </summary>
        private string oiApplication;
        private string outlookSendMode;

        /// <summary>
        /// Returns the ActionSourceHost to which actions are wired.
        /// </summary>
        internal IActionSourceHost ActionSourceHost
        {
            // The host is searched for on the first read and then kept in the field. A null result
            // is not kept, so each later read searches again until a host turns up.
            get
            {
                if (actionSourceHost == null)
                {
                    // The search starts at this controller's own work item and moves toward
                    // parents until a host is found or there is no work item left.
                    WorkItem workItem = WorkItem;
                    while (workItem != null && actionSourceHost == null)
                    {
                        // A level counts only when it holds exactly one host. With zero or with
                        // two or more hosts the level is skipped and the search moves up, so an
                        // ambiguous level never yields an arbitrary pick.
                        ICollection<IActionSourceHost> hosts = workItem.Items.FindByType<IActionSourceHost>();
                        if (hosts.Count == 1)
                        {
                            // ICollection has no indexer, so the single item is read through an
                            // enumerator. MoveNext is bound to succeed here because Count was 1.
                            System.Collections.Generic.IEnumerator<IActionSourceHost> enumerator = hosts.GetEnumerator();
                            enumerator.MoveNext();
                            actionSourceHost = enumerator.Current;
                        }

                        // no hostcontrol available -> go to the parent client
                        if (WorkItem.Parent != null)
                        {
                            // Stepping to the parent even after a host was found does no harm,
                            // since the while condition then stops the loop. Once the topmost work
                            // item has been searched, workItem becomes null and the loop also
                            // ends.
                            workItem = workItem.Parent;
                        }
                        else
                        {
                            // Reached when the controller's own WorkItem has no parent, so only
                            // the starting level is searched.
                            break;
                        }
                    }
                }

                // Null when no searched level held exactly one host, so callers reading this
                // property must handle null.
                return actionSourceHost;
            }
        }

        /// <summary>
        /// Holds the currently selected office integration application.
        /// </summary>
        [State("PeldeRel.Configuration.OiApplicationSelected")]
        public string OiApplicationSelected
        {
            get { return this.oiApplication; }
            // A null value is ignored without notification, so the view keeps the last
            // application. Any non-null string, even one equal to the current value, is stored and
            // notified: setting the same name twice raises two notifications.
            set
            {
                if (value != null)
                {
                    this.oiApplication = value;
                    // The notification name is the state key string rather than
                    // "OiApplicationSelected", so a listener must filter PropertyChanged on the
                    // key.
                    this.FirePropertyChanged("PeldeRel.Configuration.OiApplicationSelected");
                }
            }
        }

        /// <summary>
        /// Holds the current selected send mode for outlook profiles.
        /// </summary>
        [State("PeldeRel.Configuration.OutlookSendMode")]
        public string OutlookSendMode
        {
            get { return this.outlookSendMode; }
            // Same rule as the application: null is ignored, and any non-null mode, repeated or
            // not, is stored and notified.
            set
            {
                if (value != null)
                {
                    this.outlookSendMode = value;
                    // Listeners see the state key here as well, not the property name.
                    this.FirePropertyChanged("PeldeRel.Configuration.OutlookSendMode");
                }
            }
        }

        #region Office Integration Profiles For List Controls

        /// <summary>
        /// Holds the list of office integration profiles for archive.
        /// </summary>
        [State("PeldeRel.Configuration.OfficeIntegrationProfileArchiveList")]
        public IList<OiProfileArchive> OiProfileArchivesList
        {
            // Returns the stored list itself, without making a copy.
            get { return this.oiProfileArchivesList; }
            // The setter is private, so the list changes only through
            // OiProfileArchivesListChanged. A null value keeps the previous list, which starts
            // empty rather than null, so the getter never returns null.
            private set
            {
                if (value != null)
                {
                    this.oiProfileArchivesList = value;
                    this.FirePropertyChanged("PeldeRel.Configuration.OfficeIntegrationProfileArchiveList");
                }
            }
        }

        /// <summary>
        /// Holds the current selected office integration profile for archive.
        /// </summary>
        [State("PeldeRel.Configuration.OiProfileArchiveSelectedItem")]
        public OiProfileArchive OiProfileArchiveSelectedItem
        {
            get { return this.oiProfileArchiveSelectedItem; }
            // Public setter, so the view side can also set the selection. Null is ignored, which
            // keeps the previous profile selected instead of clearing it.
            set
            {
                if (value != null)
                {
                    this.oiProfileArchiveSelectedItem = value;
                    // One notification for every non-null assignment, with no comparison against
                    // the current selection.
                    this.FirePropertyChanged("PeldeRel.Configuration.OiProfileArchiveSelectedItem");
                }
            }
        }

        /// <summary>
        /// Holds the list of office integration profiles for archive mail.
        /// </summary>
        [State("PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList")]
        public IList<OiProfileArchiveMail> OiProfileArchivesMailList
        {
            get { return this.oiProfileArchivesMailList; }
            // Only OiProfileArchivesMailListChanged reaches this private setter. Null leaves the
            // existing list, initially empty, in place.
            private set
            {
                if (value != null)
                {
                    this.oiProfileArchivesMailList = value;
                    this.FirePropertyChanged("PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList");
                }
            }
        }

        /// <summary>
        /// Holds the current selected office integration profile for archive mail.
        /// </summary>
        [State("PeldeRel.Configuration.OiProfileArchiveMailSelectedItem")]
        public OiProfileArchiveMail OiProfileArchiveMailSelectedItem
        {
            get { return this.oiProfileArchiveMailSelectedItem; }
            // Same null rule as the archive selection: the last non-null mail profile stays
            // selected.
            set
            {
                if (value != null)
                {
                    this.oiProfileArchiveMailSelectedItem = value;
                    this.FirePropertyChanged("PeldeRel.Configuration.OiProfileArchiveMailSelectedItem");
                }
            }
        }

        /// <summary>
        /// Holds the list of office integration profiles for add.
        /// </summary>
        [State("PeldeRel.Configuration.OfficeIntegrationProfileAddList")]
        public IList<OiProfileAdd> OiProfileAddList
        {
            get { return this.oiProfileAddList; }
            // Changed only from OiProfileAddListChanged. Null is ignored, so the list is never
            // null.
            private set
            {
                if (value != null)
                {
                    this.oiProfileAddList = value;
                    this.FirePropertyChanged("PeldeRel.Configuration.OfficeIntegrationProfileAddList");
                }
            }
        }

        /// <summary>
        /// Holds the current selected office integration profile for add.
        /// </summary>
        [State("PeldeRel.Configuration.OiProfileAddSelectedItem")]
        public OiProfileAdd OiProfileAddSelectedItem
        {
            get { return this.oiProfileAddSelectedItem; }
            // Ignoring null means a selected add profile can be replaced but not cleared.
            set
            {
                if (value != null)
                {
                    this.oiProfileAddSelectedItem = value;
                    this.FirePropertyChanged("PeldeRel.Configuration.OiProfileAddSelectedItem");
                }
            }
        }

        /// <summary>
        /// Holds the list of office integration profiles for insert.
        /// </summary>
        [State("PeldeRel.Configuration.OfficeIntegrationProfileInsertList")]
        public IList<OiProfileInsert> OiProfileInsertList
        {
            get { return this.oiProfileInsertList; }
            // Reached only from OiProfileInsertListChanged. A null value keeps the current list.
            private set
            {
                if (value != null)
                {
                    this.oiProfileInsertList = value;
                    this.FirePropertyChanged("PeldeRel.Configuration.OfficeIntegrationProfileInsertList");
                }
            }
        }

        /// <summary>
        /// Holds the current selected office integration profile for insert.
        /// </summary>
        [State("PeldeRel.Configuration.OiProfileInsertSelectedItem")]
        public OiProfileInsert OiProfileInsertSelectedItem
        {
            get { return this.oiProfileInsertSelectedItem; }
            // Null is ignored here as well, so the insert selection stays on its last profile.
            set
            {
                if (value != null)
                {
                    this.oiProfileInsertSelectedItem = value;
                    this.FirePropertyChanged("PeldeRel.Configuration.OiProfileInsertSelectedItem");
                }
            }
        }

        /// <summary>
        /// Holds the list of office integration profiles for query.
        /// </summary>
        [State("PeldeRel.Configuration.OfficeIntegrationProfileQueryList")]
        public IList<OiProfileQuery> OiProfileQueryList
        {
            get { return this.oiProfileQueryList; }
            // Reached only from OiProfileQueryListChanged. A null value keeps the current list.
            private set
            {
                if (value != null)
                {
                    this.oiProfileQueryList = value;
                    this.FirePropertyChanged("PeldeRel.Configuration.OfficeIntegrationProfileQueryList");
                }
            }
        }

        /// <summary>
        /// Holds the current selected office integration profile for query.
        /// </summary>
        [State("PeldeRel.Configuration.OiProfileQuerySelectedItem")]
        public OiProfileQuery OiProfileQuerySelectedItem
        {
            get { return this.oiProfileQuerySelectedItem; }
            set
            {
                // Null is ignored, so the query selection keeps its last non-null profile.
                if (value != null)
                {
                    this.oiProfileQuerySelectedItem = value;
                    this.FirePropertyChanged("PeldeRel.Configuration.OiProfileQuerySelectedItem");
                }
            }
        }
        #endregion

        // <summary>
        // Holds a list of all invalid office integration profiles.
        // </summary>
        [State("PeldeRel.InvalidProfileList")]
        public Dictionary<string, OiProfileBase> InvalidProfileList
        {
            get
            {
                // Unlike the profile lists, this dictionary has no initializer, so the getter
                // returns null until the first non-null dictionary is stored.
                return this.invalidProfileList;
            }
            set
            {
                // The setter is public, unlike the list setters, and follows the same null rule:
                // once set, the dictionary can be replaced but not cleared.
                if (value != null)
                {
                    this.invalidProfileList = value;
                    this.FirePropertyChanged("PeldeRel.InvalidProfileList");
                }
            }
        }
        /// <summary>
        /// Backing field for InvalidProfileList. It starts as null.
        /// </summary>
        private Dictionary<string, OiProfileBase> invalidProfileList;

        /// <summary>
        /// Eventhandler triggered from state change in model. Gets new value, sets it and fires an event
        /// to inform the view about the invalid profiles.
        /// </summary>
        /// <param name="sender">Sends state changed event.</param>
        /// <param name="e">State changed event arguments sets new values of profiles.</param>
        [StateChanged("PeldeRel.InvalidProfileList", ThreadOption.UserInterface)]
        public void InvalidProfileListChanged(object sender, StateChangedEventArgs e)
        {
            // Both the null check here and the one in the setter apply. A value of another type
            // becomes null through the as cast and is then ignored by the setter. For example, a
            // Dictionary<string, object> passed here casts to null, nothing is stored and nothing
            // is raised.
            if (e.NewValue != null)
            {
                this.InvalidProfileList = e.NewValue as Dictionary<string, OiProfileBase>;
            }
        }

        /// <summary>
        /// Eventhandler triggered from state change in model. Gets new value, sets it, fires an event and so triggers
        /// the view to switch office integration profile list.
        /// </summary>
        /// <param name="sender">Sends state changed event.</param>
        /// <param name="e">State changed event arguments sets new values of profiles.</param>
        [StateChanged("PeldeRel.Configuration.OiApplicationSelected", ThreadOption.UserInterface)]
        public void OiApplicationSelectionChanged(object sender, StateChangedEventArgs e)
        {
            // Receives the shared application selection and mirrors it into OiApplicationSelected,
            // which raises the notification.
            if (e.NewValue != null)
            {
                // A non-string value casts to null, and the setter drops it, so the previous
                // application stays.
                this.OiApplicationSelected = e.NewValue as string;
            }
        }

        /// <summary>
        /// Eventhandler triggered from state change in model. Gets new value, sets it and fires an event
        /// to inform the view about the send mode.
        /// </summary>
        /// <param name="sender">Sends state changed event.</param>
        /// <param name="e">State changed event arguments sets new values of profiles.</param>
        [StateChanged("PeldeRel.Configuration.OutlookSendMode", ThreadOption.UserInterface)]
        public void OutlookSendModeChanged(object sender, StateChangedEventArgs e)
        {
            // Mirrors the shared send mode into OutlookSendMode. The null checks make a cleared
            // state invisible to the view.
            if (e.NewValue != null)
            {
                // Only string values get through. Anything else casts to null and is ignored by
                // the setter.
                this.OutlookSendMode = e.NewValue as string;
            }
        }

        #region Eventhandler Triggered From State Change For Lists In Model

        /// <summary>
        /// Eventhandler triggered from state change in model. Gets new value, sets it and fires an event
        /// to inform the view.
        /// </summary>
        /// <param name="sender">Sends state changed event.</param>
        /// <param name="e">State changed event arguments sets new values of profiles.</param>
        [StateChanged("PeldeRel.Configuration.OfficeIntegrationProfileArchiveList", ThreadOption.UserInterface)]
        public void OiProfileArchivesListChanged(object sender, StateChangedEventArgs e)
        {
            // The as cast needs a value implementing IList<OiProfileArchive>. A list of another
            // element type, say a List<OiProfileBase>, casts to null and leaves the old list
            // unchanged.
            if (e.NewValue != null)
            {
                this.OiProfileArchivesList = e.NewValue as IList<OiProfileArchive>;
            }
        }

        /// <summary>
        /// Eventhandler triggered from state change in model. Gets new value, sets it and fires an event
        /// to inform the view.
        /// </summary>
        /// <param name="sender">Sends state changed event.</param>
        /// <param name="e">State changed event arguments sets new values of profiles.</param>
        [StateChanged("PeldeRel.Configuration.OiProfileArchiveSelectedItem", ThreadOption.UserInterface)]
        public void OiProfileArchiveSelectedItemChanged(object sender, StateChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // The setter only sees the value when it is an OiProfileArchive or derived from
                // it. Other profile types are dropped silently.
                this.OiProfileArchiveSelectedItem = e.NewValue as OiProfileArchive;
            }
        }

        /// <summary>
        /// Eventhandler triggered from state change in model. Gets new value, sets it and fires an event
        /// to inform the view.
        /// </summary>
        /// <param name="sender">Sends state changed event.</param>
        /// <param name="e">State changed event arguments sets new values of profiles.</param>
        [StateChanged("PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList", ThreadOption.UserInterface)]
        public void OiProfileArchivesMailListChanged(object sender, StateChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // Same pattern for mail profiles: a mistyped or null state keeps the current list
                // and raises nothing.
                this.OiProfileArchivesMailList = e.NewValue as IList<OiProfileArchiveMail>;
            }
        }

        /// <summary>
        /// Eventhandler triggered from state change in model. Gets new value, sets it and fires an event
        /// to inform the view.
        /// </summary>
        /// <param name="sender">Sends state changed event.</param>
        /// <param name="e">State changed event arguments sets new values of profiles.</param>
        [StateChanged("PeldeRel.Configuration.OiProfileArchiveMailSelectedItem", ThreadOption.UserInterface)]
        public void OiProfileArchiveMailSelectedItemChanged(object sender, StateChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // A non-mail profile casts to null and the mail selection stays as it was.
                this.OiProfileArchiveMailSelectedItem = e.NewValue as OiProfileArchiveMail;
            }
        }

        /// <summary>
        /// Eventhandler triggered from state change in model. Gets new value, sets it and fires an event
        /// to inform the view.
        /// </summary>
        /// <param name="sender">Sends state changed event.</param>
        /// <param name="e">State changed event arguments sets new values of profiles.</param>
        [StateChanged("PeldeRel.Configuration.OfficeIntegrationProfileAddList", ThreadOption.UserInterface)]
        public void OiProfileAddListChanged(object sender, StateChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // The add list is replaced wholesale, and one notification tells the view to
                // rebind.
                this.OiProfileAddList = e.NewValue as IList<OiProfileAdd>;
            }
        }

        /// <summary>
        /// Eventhandler triggered from state change in model. Gets new value, sets it and fires an event
        /// to inform the view.
        /// </summary>
        /// <param name="sender">Sends state changed event.</param>
        /// <param name="e">State changed event arguments sets new values of profiles.</param>
        [StateChanged("PeldeRel.Configuration.OiProfileAddSelectedItem", ThreadOption.UserInterface)]
        public void OiProfileAddSelectedItemChanged(object sender, StateChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // Only OiProfileAdd values pass the cast. Others leave the selection untouched.
                this.OiProfileAddSelectedItem = e.NewValue as OiProfileAdd;
            }
        }

        /// <summary>
        /// Eventhandler triggered from state change in model. Gets new value, sets it and fires an event
        /// to inform the view.
        /// </summary>
        /// <param name="sender">Sends state changed event.</param>
        /// <param name="e">State changed event arguments sets new values of profiles.</param>
        [StateChanged("PeldeRel.Configuration.OfficeIntegrationProfileInsertList", ThreadOption.UserInterface)]
        public void OiProfileInsertListChanged(object sender, StateChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // The insert list is replaced only when the state holds an IList<OiProfileInsert>.
                this.OiProfileInsertList = e.NewValue as IList<OiProfileInsert>;
            }
        }

        /// <summary>
        /// Eventhandler triggered from state change in model. Gets new value, sets it and fires an event
        /// to inform the view.
        /// </summary>
        /// <param name="sender">Sends state changed event.</param>
        /// <param name="e">State changed event arguments sets new values of profiles.</param>
        [StateChanged("PeldeRel.Configuration.OiProfileInsertSelectedItem", ThreadOption.UserInterface)]
        public void OiProfileInsertSelectedItemChanged(object sender, StateChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // Mistyped values are dropped by the cast and the setter's null check.
                this.OiProfileInsertSelectedItem = e.NewValue as OiProfileInsert;
            }
        }

        /// <summary>
        /// Eventhandler triggered from state change in model. Gets new value, sets it and fires an event
        /// to inform the view.
        /// </summary>
        /// <param name="sender">Sends state changed event.</param>
        /// <param name="e">State changed event arguments sets new values of profiles.</param>
        [StateChanged("PeldeRel.Configuration.OfficeIntegrationProfileQueryList", ThreadOption.UserInterface)]
        public void OiProfileQueryListChanged(object sender, StateChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // The query list is replaced only by a non-null IList<OiProfileQuery>.
                this.OiProfileQueryList = e.NewValue as IList<OiProfileQuery>;
            }
        }

        /// <summary>
        /// Eventhandler triggered from state change in model. Gets new value, sets it and fires an event
        /// to inform the view.
        /// </summary>
        /// <param name="sender">Sends state changed event.</param>
        /// <param name="e">State changed event arguments sets new values of profiles.</param>
        [StateChanged("PeldeRel.Configuration.OiProfileQuerySelectedItem", ThreadOption.UserInterface)]
        public void OiProfileQuerySelectedItemChanged(object sender, StateChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // An OiProfileQuery value replaces the selection and notifies. Any other value is
                // ignored.
                this.OiProfileQuerySelectedItem = e.NewValue as OiProfileQuery;
            }
        }
        #endregion Eventhandler Triggered From State Change For Lists In Model

        #region Trigger Events For Office Integration Profile Configuration Settings View

        /// <summary>
        /// Trigger event from presenter (buttonclick new).
        /// </summary>
        /// <param name="sender">Sends state changed event.</param>
        /// <param name="e">State changed event with a state indicating whether button was clicked.</param>
        [StateChanged("PeldeRel.Configuration.OiProfileAdded", ThreadOption.UserInterface)]
        public void AddNewOiProfileChanged(object sender, StateChangedEventArgs e)
        {
            // Any non-null value, true and false alike, raises the notification. The value is
            // neither stored nor passed on, so listeners learn only that the request happened.
            if (e.NewValue != null)
            {
                // The forwarded name is the state key itself, which the view must match to react
                // to the new request.
                this.FirePropertyChanged("PeldeRel.Configuration.OiProfileAdded");
            }
        }

        /// <summary>
        /// Trigger event from presenter (buttonclick remove).
        /// </summary>
        /// <param name="sender">Sends state changed event.</param>
        /// <param name="e">State changed event with a state indicating whether button was clicked.</param>
        [StateChanged("PeldeRel.Configuration.OiProfileRemove", ThreadOption.UserInterface)]
        public void RemoveOiProfileChanged(object sender, StateChangedEventArgs e)
        {
            // As with the new request, only the arrival of a non-null value matters, not what it
            // holds.
            if (e.NewValue != null)
            {
                this.FirePropertyChanged("PeldeRel.Configuration.OiProfileRemove");
            }
        }

        /// <summary>
        /// Trigger event from presenter (buttonclick reset).
        /// </summary>
        /// <param name="sender">Sends state changed event.</param>
        /// <param name="e">State changed event with a state indicating whether button was clicked.</param>
        [StateChanged("PeldeRel.Configuration.OiProfileReset", ThreadOption.UserInterface)]
        public void ResetOiProfilesChanged(object sender, StateChangedEventArgs e)
        {
            // Forwards the reset request under its key. A null state value raises nothing.
            if (e.NewValue != null)
            {
                this.FirePropertyChanged("PeldeRel.Configuration.OiProfileReset");
            }
        }
        #endregion Trigger Events For Office Integration Profile Configuration Settings View

        #region Implements INotifyPropertyChanged

        /// <summary>
        /// Every setter and trigger handler routes through here, passing a state key string that
        /// becomes PropertyName. With no subscriber, nothing happens.
        /// </summary>
        private void FirePropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                // The sender is this controller, so a listener reads the changed value back from
                // the matching property, or gets only the key for the trigger names.
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// Indicates state changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Implements INotifyPropertyChanged

        #region Implements IDisposable

        /// <summary>
        /// Dispose method
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
