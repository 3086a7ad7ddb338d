/*
 * Wizard page control that lets the user pick one of four reminder schedules and writes that
 * choice straight into the trigger and action objects held by the injected controller's
 * SettingsSchedulerPresentationData. OnLoad fills the mode option set and the interval combos,
 * reads the show-when-empty flag from the first action, and picks the mode from the first
 * trigger's Tag. The mode handler then shows one panel, finds or creates the trigger tagged for
 * that mode, enables it and disables every other trigger. Combo, text and checkbox handlers then
 * edit the cached trigger of the active mode. For fixed times, the grid list pointOfTimes mirrors
 * the calendar triggers tagged TriggerTimeStamp row for row, and the add/edit buttons, the grid's
 * data-source handler and the delete action keep the two in step through newEntryPointsOfTime and
 * selectedRowIndex.
 */
using System;
using System.Windows.Forms;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;
using PeldeRel.Notification.Interface;
using Torderel.Framework.Windows.Controls.Common;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.PresentationModel.CommandBars;
using Torderel.Framework.PresentationModel;

namespace PeldeRel.Notification.Presentation
{   
    [ActionContext("Control")]
    [SmartPart("PeldeRel.Notification.Smartpart.SettingsWizardCondition")]
    public partial class SelectCondition : UserControl, IBuilderAware
    {
		#region Fields

        /// <summary>
        /// Injected by the object builder and may stay null; most handlers read its
        /// SettingsSchedulerPresentationData without checking, so they assume a controller was set
        /// before the control is created.
        /// </summary>
        private SettingsWizardPageController controller;
        
        /// <summary>
        /// References to the triggers of each mode, cached when that mode is selected; they point
        /// into the controller's trigger list, so changing their properties changes the scheduler
        /// data directly.
        /// </summary>
        private ILogonTrigger logonTriggerInterval;
        private ICalendarTrigger calendarTriggerIntervalWithTimeStamp;
        private ICalendarTrigger calendarTriggerTimeStamp;
        private ILogonTrigger logonTriggerOneTime;
        /// <summary>
        /// Rows shown in grdPointOfTimes; row i stands for the i-th trigger tagged TriggerTimeStamp
        /// in the controller's trigger list, and the edit and delete code matches rows to triggers
        /// by this position alone.
        /// </summary>
        private readonly IList<IPointOfTime> pointOfTimes = new List<IPointOfTime>();

        /// <summary>
        /// Index of the grid row being selected, or -1 for none; GrdPointOfTimesDataSourceChanged
        /// uses it to pick the trigger to rewrite, and DeleteTimestamp resets it to 0 or -1.
        /// </summary>
        private int selectedRowIndex = -1;

        /// <summary>
        /// True while the time field and weekday boxes describe a new point in time rather than an
        /// existing grid row; it decides whether CmdEditClick appends a row and whether
        /// GrdPointOfTimesDataSourceChanged creates a trigger or updates the selected one.
        /// </summary>
        private bool newEntryPointsOfTime;

        /// <summary>
        /// Set once FillCombos has bound the combos, so a later call neither rebinds them nor
        /// subscribes the value-changed handlers a second time.
        /// </summary>
        private bool combosFilled;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the designer controls inside a tracer scope; no scheduler data is read here,
        /// because the controller is injected afterwards and read only from OnLoad on.
        /// </summary>
        public SelectCondition()
        {
            using (Tracer.TraceMethod())
            {
                InitializeComponent();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised from OnEnter with this control as the context; RemoveActionContext below is
        /// raised from OnTearingDown with the same argument, so the two calls bracket the control's
        /// life as an action context.
        /// </summary>
        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        [EventPublication("topic://IActionManager/RemoveActionContext")]
        public event EventHandler<ActionContextEventArgs> RemoveActionContext;

        #endregion

        #region Properties

        /// <summary>
        /// Optional dependency: a missing controller is injected as null instead of failing the
        /// build-up.
        /// </summary>
        [Dependency(NotPresentBehavior = NotPresentBehavior.AllowNull)]
        public SettingsWizardPageController Controller
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return Tracer.SetMethodReturnValue(this.controller);
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    this.controller = value;
                    // Subscribes only to a non-null controller; each assignment of a controller
                    // adds the handler to that controller.
                    if (this.controller != null)
                    {
                        this.controller.PropertyChanged += ControllerPropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Used without a null check to format the fixed-times grid in mode 3 and after a delete.
        /// </summary>
        [ServiceDependency(Type = typeof(IGridPresentation))]
        public IGridPresentation GridPresentation { get; set; }

        /// <summary>
        /// Supplies the label text for the edit area by resource key; every use is skipped when no
        /// manager was injected, leaving the label as it was.
        /// </summary>
        [ServiceDependency(Type = typeof(IResourceDataManager))]
        public IResourceDataManager ResourceDataManager { get; set; }

        #endregion

        #region Methods: protected/public

        /// <summary>
        /// Prepares the page once the control exists: option items first, then the show-when-empty
        /// flag, then the combos, and last the mode taken from the stored triggers, because
        /// selecting a mode sets combo values that must already be bound.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            using (Tracer.TraceMethod(e))
            {
                base.OnLoad(e);

                this.Name = @"SchedulerWizardView";

                // Grid handlers added here; DataSourceChanged is wired in the designer instead.
                this.grdPointOfTimes.SelectionChanged += GrdPointOfTimesSelectionChanged;
                this.grdPointOfTimes.Enter += GrdPointOfTimesEnter;
                this.grdPointOfTimes.SelectionChanging += GrdPointOfTimesSelectionChanging;

                // The values 1 to 4 are the selection numbers handled by
                // OptSetTimeMonitoringSelectedItemChanged: interval after logon, interval with
                // start time, fixed points in time, once after logon.
                this.optSetTimeMonitoring.Items.Clear();
                this.optSetTimeMonitoring.Items.Add(new ControlEntry(1, @"Intervall bei der Anmeldung beginnen"));
                this.optSetTimeMonitoring.Items.Add(new ControlEntry(2, @"Intervall mit Startzeit festlegen"));
                this.optSetTimeMonitoring.Items.Add(new ControlEntry(3, @"Feste Zeitpunkte festlegen"));
                this.optSetTimeMonitoring.Items.Add(new ControlEntry(4, @"Einmalig bei der Anmeldung anzeigen"));

                // The first action's Argument2 holds the show-when-empty flag as the text written
                // by ChkShowEmptyFilterCheckedChanged, for example "True"; bool.Parse accepts that
                // text in any letter case and throws on anything else, while an empty value leaves
                // the box unchecked.
                if (this.Controller.SettingsSchedulerPresentationData.Actions.Count > 0)
                {
                    var execAction = this.Controller.SettingsSchedulerPresentationData.Actions[0] as IExecAction;

                    if (execAction != null && !string.IsNullOrEmpty(execAction.Argument2))
                    {
                        this.chkShowEmptyFilter.Checked = bool.Parse(execAction.Argument2);
                    }
                }

                // Binds the interval combos before a mode is chosen, so the mode handler can set
                // their SelectedValue against existing items.
                this.FillCombos();

                if (this.Controller != null &&
                    this.Controller.SettingsSchedulerPresentationData != null &&
                    this.Controller.SettingsSchedulerPresentationData.Triggers.Count > 0)
                {
                    // The first enabled trigger's Tag decides the mode, as the mode handler
                    // disables the triggers of the other modes; without an enabled trigger the
                    // first one decides.
                    ITrigger modeTrigger = this.Controller.SettingsSchedulerPresentationData.Triggers.FirstOrDefault(trigger => trigger.Enabled) ??
                                           this.Controller.SettingsSchedulerPresentationData.Triggers[0];

                    switch (modeTrigger.Tag)
                    {
                        case "TriggerInterval":
                            this.optSetTimeMonitoring.SelectedValue = 1;
                            break;
                        case "TriggerIntervalWithTimeStamp":
                            this.optSetTimeMonitoring.SelectedValue = 2;
                            break;
                        case "TriggerTimeStamp":
                            this.optSetTimeMonitoring.SelectedValue = 3;
                            break;
                        case "TriggerOneTime":
                            this.optSetTimeMonitoring.SelectedValue = 4;
                            break;
                        // Untagged triggers: a logon trigger with a non-zero Interval counts as
                        // the repeating mode, for example Interval 3600 gives 1, while Interval 0
                        // gives 4; any other untagged trigger leaves the option set unselected.
                        default:

                            if (modeTrigger.Type == "LogonTrigger")
                            {
                                var triggerOneTime = modeTrigger as ILogonTrigger;

                                if (triggerOneTime != null)
                                {
                                    this.optSetTimeMonitoring.SelectedValue = triggerOneTime.Interval != 0 ? 1 : 4;
                                }
                            }

                            break;
                    }

                }
                else
                {
                    // With no stored triggers the page starts in the repeating-after-logon mode.
                    this.optSetTimeMonitoring.SelectedValue = 1;
                }

                // An empty grid list means the edit fields start out describing a new point in
                // time.
                if (this.pointOfTimes.Count == 0)
                {
                    this.newEntryPointsOfTime = true;
                }
            }
        }

        /// <summary>
        /// Runs before the selection changes and stores the index of the first newly selected row;
        /// an empty new selection keeps the previous index.
        /// </summary>
        private void GrdPointOfTimesSelectionChanging(object sender, SelectionChangingEventArgs e)
        {
            using (Tracer.TraceMethod(sender, e))
            {
                if (e.NewSelection.Rows.Count > 0)
                {
                    this.selectedRowIndex = e.NewSelection.Rows[0].Index;
                }
            }
        }

        /// <summary>
        /// When the grid gets focus, a selected row is copied into the time field and weekday boxes
        /// and the area switches to editing that row; without a selection the fields are cleared
        /// and the area switches to a new entry.
        /// </summary>
        private void GrdPointOfTimesEnter(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(sender, e))
            {
                if (this.grdPointOfTimes.Selection.Rows.Count > 0)
                {
                    if (this.ResourceDataManager != null)
                    {
                        this.lblTimeStampText.Text = ResourceDataManager.Get<string>("PointOfTimeEditResourceKey");
                    }

                    IPointOfTime pointOfTime = this.grdPointOfTimes.Selection.Rows[0].BindedObject as IPointOfTime;

                    if (pointOfTime != null)
                    {
                        this.txtTimeStamp.Text = pointOfTime.Time;
                        this.chkMonday.Checked = pointOfTime.Monday;
                        this.chkTuesday.Checked = pointOfTime.Tuesday;
                        this.chkWednesday.Checked = pointOfTime.Wednesday;
                        this.chkThursday.Checked = pointOfTime.Thursday;
                        this.chkFriday.Checked = pointOfTime.Friday;
                        this.chkSaturday.Checked = pointOfTime.Saturday;
                        this.chkSunday.Checked = pointOfTime.Sunday;
                    }

                    // From here CmdEditClick updates the selected row instead of appending one.
                    this.newEntryPointsOfTime = false;

                    return;
                }

                if (this.ResourceDataManager != null)
                {
                    this.lblTimeStampText.Text = ResourceDataManager.Get<string>("PointOfTimeNewResourceKey");
                }

                this.txtTimeStamp.Text = string.Empty;
                this.chkMonday.Checked = false;
                this.chkTuesday.Checked = false;
                this.chkWednesday.Checked = false;
                this.chkThursday.Checked = false;
                this.chkFriday.Checked = false;
                this.chkSaturday.Checked = false;
                this.chkSunday.Checked = false;

                this.newEntryPointsOfTime = true;
            }
        }

        /// <summary>
        /// Announces this control as the active action context each time it receives focus, then
        /// leaves the rest to the base class.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            using (Tracer.TraceMethod(e))
            {
                base.OnEnter(e);

                if (this.ActivateActionContext != null)
                {
                    this.ActivateActionContext(this, new ActionContextEventArgs(this));
                }
            }
        }

        #region Grid events

        /// <summary>
        /// Same loading as on grid focus, but taken from the new selection in the event arguments;
        /// clearing the selection empties the fields and switches to a new entry with its label.
        /// </summary>
        private void GrdPointOfTimesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            using (Tracer.TraceMethod(sender, e))
            {
                if (e.Selection.Rows.Count > 0)
                {
                    if (this.ResourceDataManager != null)
                    {
                        this.lblTimeStampText.Text = ResourceDataManager.Get<string>("PointOfTimeEditResourceKey");
                    }

                    IPointOfTime pointOfTime = e.Selection.Rows[0].BindedObject as IPointOfTime;

                    if (pointOfTime != null)
                    {
                        this.txtTimeStamp.Text = pointOfTime.Time;
                        this.chkMonday.Checked = pointOfTime.Monday;
                        this.chkTuesday.Checked = pointOfTime.Tuesday;
                        this.chkWednesday.Checked = pointOfTime.Wednesday;
                        this.chkThursday.Checked = pointOfTime.Thursday;
                        this.chkFriday.Checked = pointOfTime.Friday;
                        this.chkSaturday.Checked = pointOfTime.Saturday;
                        this.chkSunday.Checked = pointOfTime.Sunday;
                    }

                    this.newEntryPointsOfTime = false;

                    return;
                }

                if (this.ResourceDataManager != null)
                {
                    this.lblTimeStampText.Text = ResourceDataManager.Get<string>("PointOfTimeNewResourceKey");
                }

                this.txtTimeStamp.Text = string.Empty;
                this.chkMonday.Checked = false;
                this.chkTuesday.Checked = false;
                this.chkWednesday.Checked = false;
                this.chkThursday.Checked = false;
                this.chkFriday.Checked = false;
                this.chkSaturday.Checked = false;
                this.chkSunday.Checked = false;

                this.newEntryPointsOfTime = true;
            }
        }
        #endregion

        #region Methods: private

        private static void ControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            using (Tracer.TraceMethod(sender, e))
            {
                switch (e.PropertyName)
                {
                    case StateKeys.StateSettingsSchedulerScheduledObject:
                        break;
                }
            }
        }

        /// <summary>
        /// Applies the edit area to the grid: appends a new point in time or overwrites the
        /// selected one, then resets the fields for the next new entry; with an empty time field
        /// nothing is applied and only the reset runs.
        /// </summary>
        private void CmdEditClick(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(sender, e))
            {
                // New-entry mode: the fields become a PointOfTime appended as the last grid row,
                // for example "08:30" with Monday and Friday checked.
                if (!string.IsNullOrEmpty(this.txtTimeStamp.Text) && this.newEntryPointsOfTime)
                {
                    var pointOfTime = new PointOfTime()
                    {
                        Time = this.txtTimeStamp.Text,
                        Monday = this.chkMonday.Checked,
                        Tuesday = this.chkTuesday.Checked,
                        Wednesday = this.chkWednesday.Checked,
                        Thursday = this.chkThursday.Checked,
                        Friday = this.chkFriday.Checked,
                        Saturday = this.chkSaturday.Checked,
                        Sunday = this.chkSunday.Checked
                    };

                    this.pointOfTimes.Add(pointOfTime);

                    // Re-assigning the data source lets GrdPointOfTimesDataSourceChanged react,
                    // and that handler reads newEntryPointsOfTime to decide whether to create a
                    // trigger.
                    this.grdPointOfTimes.DataSource = this.pointOfTimes;
                    this.grdPointOfTimes.Refresh();

                    // Cleared only after the rebind, so the data-source handler still sees the
                    // new-entry state when it runs.
                    this.newEntryPointsOfTime = false;
                }
                else if (!string.IsNullOrEmpty(this.txtTimeStamp.Text))
                {
                    // Edit mode takes the first selected grid row, whose index is the position of
                    // the matching item in pointOfTimes.
                    GridRow gridRow = this.grdPointOfTimes.Selection.Rows[0];

                    if (gridRow.Index > -1)
                    {
                        // The list item is changed in place, so the grid shows the new values
                        // after the rebind below.
                        this.pointOfTimes[gridRow.Index].Time = this.txtTimeStamp.Text;

                        this.pointOfTimes[gridRow.Index].Monday = this.chkMonday.Checked;
                        this.pointOfTimes[gridRow.Index].Tuesday = this.chkTuesday.Checked;
                        this.pointOfTimes[gridRow.Index].Wednesday = this.chkWednesday.Checked;
                        this.pointOfTimes[gridRow.Index].Thursday = this.chkThursday.Checked;
                        this.pointOfTimes[gridRow.Index].Friday = this.chkFriday.Checked;
                        this.pointOfTimes[gridRow.Index].Saturday = this.chkSaturday.Checked;
                        this.pointOfTimes[gridRow.Index].Sunday = this.chkSunday.Checked;

                        // Rebinding with newEntryPointsOfTime false sends
                        // GrdPointOfTimesDataSourceChanged to its update branch, which rewrites
                        // the trigger at selectedRowIndex.
                        this.grdPointOfTimes.DataSource = this.pointOfTimes;
                        this.grdPointOfTimes.Refresh();
                    }
                }

                if (this.ResourceDataManager != null)
                {
                    this.lblTimeStampText.Text = ResourceDataManager.Get<string>("PointOfTimeNewResourceKey");
                }

                // After any apply the edit area always returns to an empty new entry.
                this.txtTimeStamp.Text = string.Empty;
                this.chkMonday.Checked = false;
                this.chkTuesday.Checked = false;
                this.chkWednesday.Checked = false;
                this.chkThursday.Checked = false;
                this.chkFriday.Checked = false;
                this.chkSaturday.Checked = false;
                this.chkSunday.Checked = false;

                this.newEntryPointsOfTime = true;
            }
        }

        /// <summary>
        /// Discards the edit fields and returns to new-entry mode; the grid list and the triggers
        /// stay untouched.
        /// </summary>
        private void CmdCancelClick(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(sender, e))
            {
                if (this.ResourceDataManager != null)
                {
                    this.lblTimeStampText.Text = ResourceDataManager.Get<string>("PointOfTimeNewResourceKey");
                }

                this.txtTimeStamp.Text = string.Empty;
                this.chkMonday.Checked = false;
                this.chkTuesday.Checked = false;
                this.chkWednesday.Checked = false;
                this.chkThursday.Checked = false;
                this.chkFriday.Checked = false;
                this.chkSaturday.Checked = false;
                this.chkSunday.Checked = false;

                this.newEntryPointsOfTime = true;
            }  
        }

        /// <summary>
        /// Binds both interval combos to the same nine intervals, each with a display name and a
        /// Value in seconds, then hooks the handlers that copy a chosen value into the matching
        /// trigger.
        /// </summary>
        private void FillCombos()
        {
            using (Tracer.TraceMethod())
            {
                // Runs only once the control is created and only the first time, so repeated calls
                // add neither items nor handlers.
                if (this.Created && !this.combosFilled)
                {
                    IList<ITaskInterval> taskIntervals = new List<ITaskInterval>();

                    // Value is the interval in seconds, as the names show: 1800 is 30 minutes,
                    // 3600 is one hour, up to 28800 for eight hours.
                    taskIntervals.Add(new TaskInterval(1, "30 Minuten", 1800));
                    taskIntervals.Add(new TaskInterval(2, "1 Stunde", 3600));
                    taskIntervals.Add(new TaskInterval(3, "2 Stunden", 7200));
                    taskIntervals.Add(new TaskInterval(4, "3 Stunden", 10800));
                    taskIntervals.Add(new TaskInterval(5, "4 Stunden", 14400));
                    taskIntervals.Add(new TaskInterval(6, "5 Stunden", 18000));
                    taskIntervals.Add(new TaskInterval(7, "6 Stunden", 21600));
                    taskIntervals.Add(new TaskInterval(8, "7 Stunden", 25200));
                    taskIntervals.Add(new TaskInterval(9, "8 Stunden", 28800));

                    this.cmbInterval.DisplayMember = "Name";
                    this.cmbInterval.ValueMember = "Value";

                    // Each combo gets its own BindingSource over the shared list; a shared
                    // BindingSource has one current position, which would make the two combos
                    // follow each other's selection.
                    var source = new BindingSource { DataSource = taskIntervals };


                    this.cmbInterval.DataSource = source;

                    this.cmbRepeatingInterval.DisplayMember = "Name";
                    this.cmbRepeatingInterval.ValueMember = "Value";

                    var source2 = new BindingSource { DataSource = taskIntervals };

                    this.cmbRepeatingInterval.DataSource = source2;

                    // Subscribed only after binding, so the selection made while binding does not
                    // write into any trigger.
                    this.cmbInterval.SelectedValueChanged += CmbIntervalSelectedValueChanged;
                    this.cmbRepeatingInterval.SelectedValueChanged += CmbRepeatingIntervalSelectedValueChanged;

                    this.combosFilled = true;
                }
            }
        }

        /// <summary>
        /// Applies the chosen mode: shows its panel, sets the hint text, and once the control is
        /// created ensures a trigger tagged for the mode, enables it and disables all others, so
        /// only one mode is active while the triggers of other modes keep their settings.
        /// </summary>
        private void OptSetTimeMonitoringSelectedItemChanged(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(sender, e))
            {
                int selection = (int)this.optSetTimeMonitoring.SelectedValue;

                switch (selection)
                {
                    case 1:

                        this.panelInterval.Visible = true;

                        this.panelIntervalWithTimeStamp.Visible = false;
                        this.panelTimeStamp.Visible = false;
                        this.panelOneTime.Visible = false;

                        this.lblInfoText.Text =
                            @"Hinweis: Standardmäßig wird 5 Minuten, nach dem Start des TORDEREL Arbeitsplatzes, die Benachrichtigung ausgeführt. Danach wird die Benachrichtigung in dem ausgewählten Intervall ausgeführt. Die Anzeige endet mit dem Schließen des TORDEREL Arbeitsplatzes.";

                        // Before creation only the panel and hint change; the trigger work waits
                        // for a selection made after the control exists.
                        if (this.Created)
                        {

                            // A trigger with no Tag counts as this mode's trigger; a new logon
                            // trigger is created only when neither a TriggerInterval nor an
                            // untagged trigger exists.
                            if (!this.Controller.SettingsSchedulerPresentationData.Triggers.Where(trigger => trigger.Tag == "TriggerInterval" || trigger.Tag == null).Any())
                            {
                                this.Controller.SettingsSchedulerPresentationData.CreateTrigger("ILogonTrigger").Tag = "TriggerInterval";
                            }

                            // Every untagged trigger is claimed as TriggerInterval here, and when
                            // several match the cached field ends on the last one.
                            foreach (ITrigger trigger in this.Controller.SettingsSchedulerPresentationData.Triggers)
                            {
                                if (trigger.Tag == "TriggerInterval" || trigger.Tag == null)
                                {
                                    if (trigger.Tag == null)
                                    {
                                        trigger.Tag = "TriggerInterval";
                                    }

                                    this.logonTriggerInterval = trigger as ILogonTrigger;

                                    if (this.logonTriggerInterval != null)
                                    {
                                        this.logonTriggerInterval.Enabled = true;
                                        // Delay is in seconds: 300 gives the five-minute wait
                                        // after start described in the hint text.
                                        this.logonTriggerInterval.Delay = 300;
                                        // Uses the stored interval when it is one of the combo
                                        // values and 3600 otherwise, for example a stored 7200
                                        // selects two hours while 900 or 0 selects one hour; when
                                        // the combo reports the change,
                                        // CmbIntervalSelectedValueChanged writes the shown value
                                        // back to the trigger.
                                        this.cmbInterval.SelectedValue = cmbInterval.Items.Cast<ITaskInterval>().Where(taskInterval => this.logonTriggerInterval.Interval == taskInterval.Value).Any() ? this.logonTriggerInterval.Interval : 3600;
                                    }
                                }
                                else
                                {
                                    trigger.Enabled = false;
                                }
                            }
                        }
                        break;
                    case 2:

                        this.panelInterval.Visible = false;

                        this.panelIntervalWithTimeStamp.Visible = true;
                        this.panelTimeStamp.Visible = false;
                        this.panelOneTime.Visible = false;

                        this.lblInfoText.Text =
                            @"Hinweis: Die Benachrichtigung wird ab dem angegebenen Zeitpunkt, in dem ausgewählten Intervall, an jedem Tag, ausgeführt. Die Benachrichtigung endet mit dem Schließen des TORDEREL Arbeitsplatzes.";

                        if (this.Created)
                        {
                            // Creates a calendar trigger for this mode only if no trigger already
                            // carries the TriggerIntervalWithTimeStamp tag.
                            if (!this.Controller.SettingsSchedulerPresentationData.Triggers.Where(
                                    trigger => trigger.Tag == "TriggerIntervalWithTimeStamp").Any())
                            {
                                this.Controller.SettingsSchedulerPresentationData.CreateTrigger("ICalendarTrigger").Tag =
                                    "TriggerIntervalWithTimeStamp";
                            }

                            foreach (ITrigger trigger in this.Controller.SettingsSchedulerPresentationData.Triggers)
                            {
                                if (trigger.Tag == "TriggerIntervalWithTimeStamp")
                                {
                                    this.calendarTriggerIntervalWithTimeStamp = trigger as ICalendarTrigger;

                                    if (this.calendarTriggerIntervalWithTimeStamp != null)
                                    {
                                        // Both combos are bound to the same interval list, so
                                        // checking the items of cmbInterval also covers the values
                                        // of cmbRepeatingInterval; unknown intervals fall back to
                                        // 3600.
                                        this.cmbRepeatingInterval.SelectedValue = cmbInterval.Items.Cast<ITaskInterval>().Where(taskInterval => this.calendarTriggerIntervalWithTimeStamp.Interval == taskInterval.Value).Any() ? this.calendarTriggerIntervalWithTimeStamp.Interval : 3600;
                                        // Shows the start time with two digits each, for example
                                        // StartHour 7 and StartMinute 5 give "07:05".
                                        this.txtIntervalWithTimeStamp.Text = string.Format("{0}:{1}", this.calendarTriggerIntervalWithTimeStamp.StartHour.ToString("00"), this.calendarTriggerIntervalWithTimeStamp.StartMinute.ToString("00"));

                                        // The weekday set is replaced by all seven days, so this
                                        // mode always runs every day.
                                        this.calendarTriggerIntervalWithTimeStamp.DaysOfWeek.Clear();

                                        this.calendarTriggerIntervalWithTimeStamp.DaysOfWeek.Add(DayOfWeek.Monday);
                                        this.calendarTriggerIntervalWithTimeStamp.DaysOfWeek.Add(DayOfWeek.Tuesday);
                                        this.calendarTriggerIntervalWithTimeStamp.DaysOfWeek.Add(DayOfWeek.Wednesday);
                                        this.calendarTriggerIntervalWithTimeStamp.DaysOfWeek.Add(DayOfWeek.Thursday);
                                        this.calendarTriggerIntervalWithTimeStamp.DaysOfWeek.Add(DayOfWeek.Friday);
                                        this.calendarTriggerIntervalWithTimeStamp.DaysOfWeek.Add(DayOfWeek.Saturday);
                                        this.calendarTriggerIntervalWithTimeStamp.DaysOfWeek.Add(DayOfWeek.Sunday);

                                        trigger.Enabled = true;
                                    }
                                }
                                else
                                {
                                    trigger.Enabled = false;
                                }
                            }
                        }
                        break;
                    case 3:

                        this.panelInterval.Visible = false;

                        this.panelIntervalWithTimeStamp.Visible = false;
                        this.panelTimeStamp.Visible = true;
                        this.panelOneTime.Visible = false;

                        this.lblInfoText.Text =
                            @"Hinweis:Legen Sie hier Zeitpunkte fest, zu denen die Benachrichtigung ausgeführt werden soll. Sie können für einen Zeitpunkt verschiedene Wochentage auswählen. Die Benachrichtigung endet mit dem zuletzt angegebenen Zeitpunkt.";

                        if (this.Created)
                        {
                            // The grid list is rebuilt from the triggers each time this mode is
                            // chosen, in the order they appear in the trigger list, which fixes
                            // the row-to-trigger positions used elsewhere.
                            this.pointOfTimes.Clear();

                            foreach (ITrigger trigger in this.Controller.SettingsSchedulerPresentationData.Triggers)
                            {
                                if (trigger.Tag == "TriggerTimeStamp")
                                {
                                    this.calendarTriggerTimeStamp = trigger as ICalendarTrigger;

                                    if (this.calendarTriggerTimeStamp != null)
                                    {
                                        // Each TriggerTimeStamp calendar trigger becomes one row;
                                        // a day listed in DaysOfWeek sets the matching flag and
                                        // unlisted days stay false.
                                        PointOfTime newTrigger = new PointOfTime();

                                        if (this.calendarTriggerTimeStamp.DaysOfWeek.Count > 0)
                                        {
                                            foreach (DayOfWeek dayOfWeek in this.calendarTriggerTimeStamp.DaysOfWeek)
                                            {
                                                if (dayOfWeek == DayOfWeek.Monday)
                                                {
                                                    newTrigger.Monday = true;
                                                }
                                                if (dayOfWeek == DayOfWeek.Tuesday)
                                                {
                                                    newTrigger.Tuesday = true;
                                                }
                                                if (dayOfWeek == DayOfWeek.Wednesday)
                                                {
                                                    newTrigger.Wednesday = true;
                                                }
                                                if (dayOfWeek == DayOfWeek.Thursday)
                                                {
                                                    newTrigger.Thursday = true;
                                                }
                                                if (dayOfWeek == DayOfWeek.Friday)
                                                {
                                                    newTrigger.Friday = true;
                                                }
                                                if (dayOfWeek == DayOfWeek.Saturday)
                                                {
                                                    newTrigger.Saturday = true;
                                                }
                                                if (dayOfWeek == DayOfWeek.Sunday)
                                                {
                                                    newTrigger.Sunday = true;
                                                }
                                            }

                                        }

                                        // Row time in "HH:mm" form, for example StartHour 18 and
                                        // StartMinute 0 give "18:00".
                                        newTrigger.Time = this.calendarTriggerTimeStamp.StartHour.ToString("00") + @":" +
                                                          this.calendarTriggerTimeStamp.StartMinute.ToString("00");

                                        this.pointOfTimes.Add(newTrigger);

                                        trigger.Enabled = true;

                                    }
                                }
                                else
                                {
                                    trigger.Enabled = false;
                                }
                            }

                            // Binds and formats the grid for IPointOfTime and hands it the
                            // controller's work item.
                            this.grdPointOfTimes.DataSource = this.pointOfTimes;
                            this.grdPointOfTimes.DataSourceChangedOption = DataSourceChangedOptions.RefreshAndFormat;
                            this.GridPresentation.FormatGrid(this.grdPointOfTimes, typeof(IPointOfTime));
                            this.grdPointOfTimes.OwnerWorkItem = this.Controller.WorkItem;

                            // Adds the context menu only when the host has templates but none
                            // named ConfigurationsContextMenu yet, so re-selecting this mode does
                            // not add it twice; its item key Timestamp.Delete is the action key
                            // handled by DeleteTimestamp.
                            if (this.grdPointOfTimes.CommandBarHost.GetControlTemplate("ConfigurationsContextMenu") == null && this.grdPointOfTimes.CommandBarHost.ControlTemplates.Count > 0)
                            {
                                ICommandBarControlTemplate configurationsContextMenu = this.grdPointOfTimes.CommandBarHost.AddNewControlTemplate("ConfigurationsContextMenu", string.Empty, CommandBarControlTemplateStyle.Menu);
                                ICommandBarControlTemplate deleteTimestamp = this.grdPointOfTimes.CommandBarHost.AddNewControlTemplate("Timestamp.Delete", "Zeitpunkt entfernen", CommandBarControlTemplateStyle.MenuItem);

                                configurationsContextMenu.AddControlTemplate(deleteTimestamp);

                                this.grdPointOfTimes.BodyContextMenuKey = "ConfigurationsContextMenu";
                            }
                        }
                        break;

                    case 4:

                        this.panelInterval.Visible = false;

                        this.panelIntervalWithTimeStamp.Visible = false;
                        this.panelTimeStamp.Visible = false;
                        this.panelOneTime.Visible = true;

                        this.lblInfoText.Text =
                            @"Hinweis: Standardmäßig wird 5 Minuten, nach dem Start des TORDEREL Arbeitsplatzes, die Benachrichtigung ausgeführt. Die Anzeige endet mit diesem einmaligen Aufruf.";

                        if (this.Created)
                        {
                            // Creates a dedicated logon trigger tagged TriggerOneTime when none
                            // exists; the untagged-trigger fallback of mode 1 is not used here.
                            if (!this.Controller.SettingsSchedulerPresentationData.Triggers.Where(trigger => trigger.Tag == "TriggerOneTime").Any())
                            {
                                this.Controller.SettingsSchedulerPresentationData.CreateTrigger("ILogonTrigger").Tag = "TriggerOneTime";
                            }

                            foreach (ITrigger trigger in this.Controller.SettingsSchedulerPresentationData.Triggers)
                            {
                                if (trigger.Tag == "TriggerOneTime")
                                {
                                    this.logonTriggerOneTime = trigger as ILogonTrigger;

                                    if (this.logonTriggerOneTime != null)
                                    {
                                        // Five-minute delay after logon and an Interval of 0,
                                        // which is also what OnLoad maps back to mode 4 for an
                                        // untagged logon trigger.
                                        this.logonTriggerOneTime.Delay = 300;
                                        this.logonTriggerOneTime.Interval = 0;
                                    }
                                    trigger.Enabled = true;
                                }
                                else
                                {
                                    trigger.Enabled = false;
                                }
                            }
                        }
                        break;
                    // Any other selection hides all panels and clears the hint without touching
                    // any trigger.
                    default:

                        this.panelInterval.Visible = false;

                        this.panelIntervalWithTimeStamp.Visible = false;
                        this.panelTimeStamp.Visible = false;
                        this.panelOneTime.Visible = false;

                        this.lblInfoText.Text = string.Empty;
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the chosen interval in seconds into every trigger tagged TriggerInterval; before
        /// the control exists the change is ignored, which covers the selection set while binding.
        /// </summary>
        private void CmbIntervalSelectedValueChanged(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(sender, e))
            {
                if (!this.Created)
                {
                    return;
                }

                foreach (ITrigger trigger in this.Controller.SettingsSchedulerPresentationData.Triggers)
                {
                    if (trigger.Tag != "TriggerInterval") continue;

                    if (this.cmbInterval.SelectedValue == null) continue;

                    var triggerInterval = trigger as ILogonTrigger;

                    // SelectedValue is the Value member, for example 7200 for two hours, turned
                    // into text and parsed back to an int.
                    int selectedInterval = int.Parse(this.cmbInterval.SelectedValue.ToString());

                    if (triggerInterval != null)
                    {
                        triggerInterval.Interval = selectedInterval;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the chosen interval into each TriggerIntervalWithTimeStamp trigger and re-caches
        /// it in calendarTriggerIntervalWithTimeStamp; a null selection or an uncreated control
        /// changes nothing.
        /// </summary>
        private void CmbRepeatingIntervalSelectedValueChanged(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(sender, e))
            {
                if (!this.Created)
                {
                    return;
                }

                foreach (ITrigger trigger in this.Controller.SettingsSchedulerPresentationData.Triggers)
                {
                    if (trigger.Tag != "TriggerIntervalWithTimeStamp") continue;

                    if (this.cmbRepeatingInterval.SelectedValue == null) continue;

                    int selectedInterval = int.Parse(this.cmbRepeatingInterval.SelectedValue.ToString());

                    this.calendarTriggerIntervalWithTimeStamp = trigger as ICalendarTrigger;

                    if (this.calendarTriggerIntervalWithTimeStamp != null)
                    {
                        this.calendarTriggerIntervalWithTimeStamp.Interval = selectedInterval;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the validated start time into the mode 2 trigger; "14:30" gives StartHour 14 and
        /// StartMinute 30 and enables the trigger.
        /// </summary>
        private void TxtIntervalWithTimeStampValidated(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(sender, e))
            {
                if (!this.Created)
                {
                    return;
                }

                // Yields the split text once for each trigger tagged TriggerIntervalWithTimeStamp,
                // so the loop body runs zero times when no such trigger exists.
                foreach (string[] timeString in this.Controller.SettingsSchedulerPresentationData.Triggers.Where(trigger => trigger.Tag == "TriggerIntervalWithTimeStamp" && this.txtIntervalWithTimeStamp.Text != null).Select(trigger => this.txtIntervalWithTimeStamp.Text.Split(':')))
                {
                    if (timeString.Length >= 1)
                    {
                        if (!string.IsNullOrEmpty(timeString[0]))
                        {
                            // Writes go to the trigger cached when mode 2 was selected, not to the
                            // loop's own trigger, so mode 2 must have been chosen since the
                            // control was created.
                            this.calendarTriggerIntervalWithTimeStamp.StartHour = int.Parse(timeString[0]);
                            this.calendarTriggerIntervalWithTimeStamp.Enabled = true;
                        }
                        else
                        {
                            // An empty hour part, as produced by splitting empty text, disables
                            // the trigger instead of setting a time.
                            this.calendarTriggerIntervalWithTimeStamp.Enabled = false;
                        }
                    }
                    if (timeString.Length == 2)
                    {
                        this.calendarTriggerIntervalWithTimeStamp.StartMinute = int.Parse(timeString[1]);
                    }
                }
            }
        }

        /// <summary>
        /// Carries a grid change over to the scheduler data: in new-entry mode with a time present
        /// it creates a calendar trigger for the appended row, outside new-entry mode it rewrites
        /// the trigger of the selected row from the edit fields.
        /// </summary>
        private void GrdPointOfTimesDataSourceChanged(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(sender, e))
            {
                if (!this.Created)
                {
                    return;
                }

                // Needs both the new-entry flag and a time; CmdEditClick rebinds before clearing
                // the flag, so this branch sees the row it just appended.
                if (this.newEntryPointsOfTime && !string.IsNullOrEmpty(this.txtTimeStamp.Text))
                {
                    // Rows and TriggerTimeStamp triggers are matched by position, so this trigger
                    // lines up with the appended row only while new triggers follow the existing
                    // TriggerTimeStamp ones in the list.
                    ITrigger newTrigger = this.Controller.SettingsSchedulerPresentationData.CreateTrigger("ICalendarTrigger");

                    newTrigger.Tag = "TriggerTimeStamp";
                    newTrigger.Enabled = true;

                    this.calendarTriggerTimeStamp = newTrigger as ICalendarTrigger;

                    if (this.calendarTriggerTimeStamp != null)
                    {
                        // "09:15" splits into hour 9 and minute 15; a text without a colon sets
                        // only the hour.
                        string[] timeString = this.txtTimeStamp.Text.Split(':');

                        if (timeString.Length >= 1)
                        {
                            this.calendarTriggerTimeStamp.StartHour = int.Parse(timeString[0]);
                        }
                        if (timeString.Length == 2)
                        {
                            this.calendarTriggerTimeStamp.StartMinute = int.Parse(timeString[1]);
                        }

                        // The new trigger receives only the checked weekdays.
                        if (this.chkMonday.Checked)
                        {
                            this.calendarTriggerTimeStamp.DaysOfWeek.Add(DayOfWeek.Monday);
                        }

                        if (this.chkTuesday.Checked)
                        {
                            this.calendarTriggerTimeStamp.DaysOfWeek.Add(DayOfWeek.Tuesday);
                        }

                        if (this.chkWednesday.Checked)
                        {
                            this.calendarTriggerTimeStamp.DaysOfWeek.Add(DayOfWeek.Wednesday);
                        }

                        if (this.chkThursday.Checked)
                        {
                            this.calendarTriggerTimeStamp.DaysOfWeek.Add(DayOfWeek.Thursday);
                        }

                        if (this.chkFriday.Checked)
                        {
                            this.calendarTriggerTimeStamp.DaysOfWeek.Add(DayOfWeek.Friday);
                        }

                        if (this.chkSaturday.Checked)
                        {
                            this.calendarTriggerTimeStamp.DaysOfWeek.Add(DayOfWeek.Saturday);
                        }

                        if (this.chkSunday.Checked)
                        {
                            this.calendarTriggerTimeStamp.DaysOfWeek.Add(DayOfWeek.Sunday);
                        }
                    }
                }
                else if(!this.newEntryPointsOfTime && this.selectedRowIndex > -1)
                {
                    // In mode 3 every TriggerTimeStamp trigger is enabled, so this list has the
                    // same order as the grid rows.
                    var triggers = this.Controller.SettingsSchedulerPresentationData.Triggers.Where(trigger => trigger.Tag == "TriggerTimeStamp" && trigger.Enabled).Select(trigger => trigger as ICalendarTrigger).ToList();

                    // For example with rows "08:00" and "12:00" and the second row selected, index
                    // 1 picks the trigger shown as "12:00".
                    this.calendarTriggerTimeStamp = triggers[this.selectedRowIndex];

                    // The weekday set is rebuilt from the boxes, so unchecking a day removes it
                    // from the trigger.
                    this.calendarTriggerTimeStamp.DaysOfWeek.Clear();

                    // With an empty time field the trigger keeps its start time and only its
                    // weekdays change; a text without a colon sets only the hour.
                    if (!string.IsNullOrEmpty(this.txtTimeStamp.Text))
                    {
                        string[] timeString = this.txtTimeStamp.Text.Split(':');

                        this.calendarTriggerTimeStamp.StartHour = int.Parse(timeString[0]);
                        if (timeString.Length == 2)
                        {
                            this.calendarTriggerTimeStamp.StartMinute = int.Parse(timeString[1]);
                        }
                    }

                    if (this.chkMonday.Checked)
                    {
                        this.calendarTriggerTimeStamp.DaysOfWeek.Add(DayOfWeek.Monday);
                    }

                    if (this.chkTuesday.Checked)
                    {
                        this.calendarTriggerTimeStamp.DaysOfWeek.Add(DayOfWeek.Tuesday);
                    }

                    if (this.chkWednesday.Checked)
                    {
                        this.calendarTriggerTimeStamp.DaysOfWeek.Add(DayOfWeek.Wednesday);
                    }

                    if (this.chkThursday.Checked)
                    {
                        this.calendarTriggerTimeStamp.DaysOfWeek.Add(DayOfWeek.Thursday);
                    }

                    if (this.chkFriday.Checked)
                    {
                        this.calendarTriggerTimeStamp.DaysOfWeek.Add(DayOfWeek.Friday);
                    }

                    if (this.chkSaturday.Checked)
                    {
                        this.calendarTriggerTimeStamp.DaysOfWeek.Add(DayOfWeek.Saturday);
                    }

                    if (this.chkSunday.Checked)
                    {
                        this.calendarTriggerTimeStamp.DaysOfWeek.Add(DayOfWeek.Sunday);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the checkbox state in Argument2 of the first action, creating an action first
        /// when there is none; OnLoad reads the same text back on the next load.
        /// </summary>
        private void ChkShowEmptyFilterCheckedChanged(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(sender, e))
            {
                if (this.Controller == null || this.Controller.SettingsSchedulerPresentationData == null)
                {
                    return;
                }

                if (this.Controller.SettingsSchedulerPresentationData.Actions.Count == 0)
                {
                    this.Controller.SettingsSchedulerPresentationData.CreateAction("IExecAction");
                }

                var execAction = this.Controller.SettingsSchedulerPresentationData.Actions[0] as IExecAction;
                if (execAction != null)
                {
                    // bool.ToString writes "True" or "False", which bool.Parse in OnLoad accepts.
                    execAction.Argument2 = this.chkShowEmptyFilter.Checked.ToString();
                }
            }
        }

        /// <summary>
        /// Marks the field through the error provider and cancels the event for a marked time, so
        /// focus stays in the field and the time is neither applied nor written to a trigger.
        /// </summary>
        private void TxtIntervalWithTimeStampValidating(object sender, CancelEventArgs e)
        {
            using (Tracer.TraceMethod(sender, e))
            {
                this.IsTimeOk(this.txtIntervalWithTimeStamp);
                e.Cancel = this.errorProvider.GetError(this.txtIntervalWithTimeStamp).Length > 0;
            }
        }

        private void TxtTimeStampValidating(object sender, CancelEventArgs e)
        {
            using (Tracer.TraceMethod(sender, e))
            {
                this.IsTimeOk(this.txtTimeStamp);
                e.Cancel = this.errorProvider.GetError(this.txtTimeStamp).Length > 0;
            }
        }

        /// <summary>
        /// Sets or clears the error mark for a time text: exactly two colon parts are needed, and
        /// an hour or minute that is no number, is negative, or lies above 23 or 59 marks the
        /// field; for example "25:00", "ab:30", "-1:00" and "7" are marked while "07:30" and an
        /// empty field are not.
        /// </summary>
        private void IsTimeOk(Control timeField)
        {
            using (Tracer.TraceMethod(timeField))
            {
                bool timeIsOk = true;

                if (timeField != null && !string.IsNullOrEmpty(timeField.Text))
                {
                    // Splitting on ':' turns "07:30" into two parts and "7" into one, which is
                    // rejected below.
                    string[] timeString = timeField.Text.Split(':');

                    if (timeString.Length == 2)
                    {
                        int hours;
                        if (!int.TryParse(timeString[0], out hours) || hours < 0 || hours > 23)
                        {
                            timeIsOk = false;
                        }

                        int minutes;

                        if (!int.TryParse(timeString[1], out minutes) || minutes < 0 || minutes > 59)
                        {
                            timeIsOk = false;
                        }
                    }
                    else
                    {
                        timeIsOk = false;
                    }
                }

                if (!timeIsOk)
                {
                    // The error icon and message are attached to the checked field.
                    this.errorProvider.SetError(timeField, "Geben Sie eine gültige Uhrzeit ein.");
                }
                else
                {
                    // ErrorProvider.Clear removes the marks of every control on this provider, so
                    // a valid field also clears a mark left on the other time field.
                    this.errorProvider.Clear();
                }
            }
        }

        #endregion

        /// <summary>
        /// Handler for the Timestamp.Delete context menu item: removes the trigger of the selected
        /// row, rebuilds the grid list from the remaining TriggerTimeStamp triggers and resets the
        /// edit area for a new entry.
        /// </summary>
        [ActionTarget("Timestamp.Delete")]
        public void DeleteTimestamp()
        {
            using (Tracer.TraceMethod())
            {
                // Acts only when exactly one row is selected; otherwise nothing changes.
                if (this.grdPointOfTimes.Selection.Rows.Count == 1)
                {
                    var gridRow = this.grdPointOfTimes.Selection.Rows[0];

                    // Triggers are picked by tag alone, in list order, so the row index maps to
                    // the same position as the rows built in mode 3.
                    var triggers = this.Controller.SettingsSchedulerPresentationData.Triggers.Where(trigger => trigger.Tag == "TriggerTimeStamp").Select(trigger => trigger as ICalendarTrigger).ToList();

                    this.calendarTriggerTimeStamp = triggers[gridRow.Index];

                    // The trigger leaves the scheduler data; the grid list is then rebuilt from
                    // what remains instead of removing the single row.
                    this.Controller.SettingsSchedulerPresentationData.RemoveTrigger(this.calendarTriggerTimeStamp);

                    // The rebuild repeats the mode 3 loop: each remaining TriggerTimeStamp trigger
                    // becomes a row and is enabled, and every other trigger is disabled.
                    this.pointOfTimes.Clear();

                    foreach (ITrigger trigger in this.Controller.SettingsSchedulerPresentationData.Triggers)
                    {
                        if (trigger.Tag == "TriggerTimeStamp")
                        {
                            this.calendarTriggerTimeStamp = trigger as ICalendarTrigger;

                            var newTrigger = new PointOfTime();

                            if (this.calendarTriggerTimeStamp != null)
                            {
                                if (this.calendarTriggerTimeStamp.DaysOfWeek.Count > 0)
                                {
                                    foreach (DayOfWeek dayOfWeek in this.calendarTriggerTimeStamp.DaysOfWeek)
                                    {
                                        if (dayOfWeek == DayOfWeek.Monday)
                                        {
                                            newTrigger.Monday = true;
                                        }
                                        if (dayOfWeek == DayOfWeek.Tuesday)
                                        {
                                            newTrigger.Tuesday = true;
                                        }
                                        if (dayOfWeek == DayOfWeek.Wednesday)
                                        {
                                            newTrigger.Wednesday = true;
                                        }
                                        if (dayOfWeek == DayOfWeek.Thursday)
                                        {
                                            newTrigger.Thursday = true;
                                        }
                                        if (dayOfWeek == DayOfWeek.Friday)
                                        {
                                            newTrigger.Friday = true;
                                        }
                                        if (dayOfWeek == DayOfWeek.Saturday)
                                        {
                                            newTrigger.Saturday = true;
                                        }
                                        if (dayOfWeek == DayOfWeek.Sunday)
                                        {
                                            newTrigger.Sunday = true;
                                        }
                                    }

                                }

                                newTrigger.Time = this.calendarTriggerTimeStamp.StartHour.ToString("00") + @":" +
                                                  this.calendarTriggerTimeStamp.StartMinute.ToString("00");
                            }

                            this.pointOfTimes.Add(newTrigger);

                            trigger.Enabled = true;
                        }
                        else
                        {
                            trigger.Enabled = false;
                        }
                    }

                    // Formatting is applied before the list is rebound further down.
                    this.grdPointOfTimes.DataSourceChangedOption = DataSourceChangedOptions.RefreshAndFormat;
                    this.GridPresentation.FormatGrid(this.grdPointOfTimes, typeof(IPointOfTime));

                    if (this.ResourceDataManager != null)
                    {
                        this.lblTimeStampText.Text = ResourceDataManager.Get<string>("PointOfTimeNewResourceKey");
                    }

                    // The fields are emptied before the rebind, so the data-source handler finds
                    // no time text from which to create a new trigger.
                    this.txtTimeStamp.Text = string.Empty;
                    this.chkMonday.Checked = false;
                    this.chkTuesday.Checked = false;
                    this.chkWednesday.Checked = false;
                    this.chkThursday.Checked = false;
                    this.chkFriday.Checked = false;
                    this.chkSaturday.Checked = false;
                    this.chkSunday.Checked = false;

                    // After a delete the first remaining row becomes the remembered row, or -1
                    // when the list is empty.
                    if (this.pointOfTimes.Count > 0)
                    {
                        this.selectedRowIndex = 0;
                    }
                    else
                    {
                        this.selectedRowIndex = -1;
                    }

                    // Back to new-entry mode, matching the emptied fields, before the rebind, so
                    // the data-source handler rewrites no remaining trigger.
                    this.newEntryPointsOfTime = true;

                    this.grdPointOfTimes.DataSource = this.pointOfTimes;
                }
            }
        }
        
        #endregion

        #region IBuilderAware Members

        public void OnBuiltUp(string id)
        {
        }

        /// <summary>
        /// Withdraws this control as an action context when it is torn down, the counterpart of the
        /// announcement in OnEnter.
        /// </summary>
        public void OnTearingDown()
        {
            using (Tracer.TraceMethod())
            {
                if (this.RemoveActionContext != null)
                {
                    this.RemoveActionContext(this, new ActionContextEventArgs(this));
                }
            }
        }

        #endregion

        #region IActionContext Members

        [ServiceDependency]
        public ISmartPartManager SmartPartManager { get; set; }

        #endregion

        #region Implementation of ISampleView

        /// <summary>
        /// Always false: the control is its own platform object rather than a wrapper.
        /// </summary>
        public bool IsAdapter
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return Tracer.SetMethodReturnValue(false);
                }
            }
        }

        /// <summary>
        /// Returns the control itself.
        /// </summary>
        public object PlatformObject
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    object retVal = this;

                    return Tracer.SetMethodReturnValue(retVal);
                }
            }
        }

        #endregion

        #region Implementation of ISmartPart, ISmartPartAccessInfo

        /// <summary>
        /// A new GUID per instance, so each page instance reports a distinct Key.
        /// </summary>
        private readonly string key = Guid.NewGuid().ToString();

        /// <summary>
        /// Delegates to infoProvider, which the designer filled with windowSmartPartInfo, including
        /// its minimum size of 430 by 370.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            using (Tracer.TraceMethod(smartPartInfoType))
            {
                ISmartPartInfo retVal = this.infoProvider.GetSmartPartInfo(smartPartInfoType);

                return Tracer.SetMethodReturnValue(retVal);
            }
        }

        public string Key
        {
            get 
            {
                using (Tracer.TraceMethod())
                {
                    return Tracer.SetMethodReturnValue(this.key);
                }
            }
        }

        public event EventHandler RefreshSmartPartInfo;

        /// <summary>
        /// Raises RefreshSmartPartInfo with empty arguments when there are subscribers.
        /// </summary>
        private void FireRefreshSmartPartInfo()
        {
            using (Tracer.TraceMethod())
            {
                // Copying the delegate to a local first keeps the null check and the call on the
                // same delegate, even if a subscriber is removed in between.
                EventHandler handler = this.RefreshSmartPartInfo;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// Disposes the designer's components container, which owns the panels and the error
        /// provider created with it, before the base class disposes the control tree.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
