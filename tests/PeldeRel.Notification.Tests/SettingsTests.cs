/*
 * Tests of the notification settings' jobs through the settings work item as the shell runs it:
 * the settings page (profiles, notifications with their filters, saving), adding, editing and
 * removing a notification through the wizard, the office profile of a user who is no
 * administrator, and the rules of reading and saving the schedules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using PeldeRel.Notification.Interface;
using PeldeRel.Notification.Presentation;
using Torderel.Arbeitsplatz.IEO.UserManagement;
using Torderel.Framework.Windows.Controls;
using Xunit;

namespace PeldeRel.Notification.Tests
{
    /// <summary>
    /// Each test makes its own Notification in a using block and writes the schedules it needs. It
    /// then runs the settings work item with steps handed to a Ui object. Values read inside those
    /// steps go into outer variables, because the assertions only run after the using block has
    /// checked ui.Done.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// Key of the work item that every interface test passes to notification.Run.
        /// </summary>
        private const string SettingsWorkItem = "PeldeRel.Notification.SettingsWorkItem";

        /// <summary>
        /// The panel named "flowLayoutPanel" in the settings view holds one child control per
        /// notification. The tests count those children and pick notifications by position, so
        /// Controls[0] is the first notification and Controls[1] the second.
        /// </summary>
        private static FlowLayoutPanel Overview(SettingsView view) => Ui.Find<FlowLayoutPanel>(view, "flowLayoutPanel");

        /// <summary>
        /// The condition holds only when the overview has exactly the given number of
        /// notifications. This lets one view be matched at different stages of a test: 2 before a
        /// change, 3 after the wizard has added one, 1 after a removal.
        /// </summary>
        private static Func<bool> OnSettings(int notifications, Action<SettingsView> action)
        {
            return Ui.When<SettingsView>(view => Overview(view).Controls.Count == notifications, action);
        }

        [Fact]
        public void SettingsPageShowsTheUsersNotificationsAndSavesThem()
        {
            using (var notification = new Notification())
            {
                Notification.Write(notification.UserFile, Notification.Schedules);
                // The arrays start as null, so an assertion on them fails if the step that fills
                // them never ran.
                string[] profiles = null, captions = null, filters = null;
                bool autoStart = false;
                using (var ui = new Ui(OnSettings(2, view =>
                {
                    var combo = Ui.Find<ExtendedGridComboBox>(view, "cmbProfiles");
                    // Items are read through GetItemText, so the profiles are compared as the
                    // combo box displays them.
                    profiles = combo.Items.Cast<object>().Select(combo.GetItemText).ToArray();
                    captions = Overview(view).Controls.Cast<ExtendedCollapsiblePanel>().Select(panel => panel.Caption).ToArray();
                    // One string per notification panel, made by joining the Name of each filter
                    // row in its grid with commas. The first panel gives "Neue
                    // Eingangsrechnungen,Offene Belege".
                    filters = Overview(view).Controls.Cast<Control>().Select(panel => string.Join(",", Ui.Find<ExtendedGrid>(panel, "grdFilter").Rows
                        .Cast<DataGridViewRow>().Select(row => ((ISchedulerFilter)row.DataBoundItem).Name))).ToArray();
                    autoStart = Ui.Find<ExtendedCheckBox>(view, "chkAutoStart").Checked;
                    // Clicking OK is what leads to the saved files checked below.
                    Ui.Click(view, "OK");
                })))
                {
                    notification.Run(SettingsWorkItem);
                    Assert.True(ui.Done);
                }

                // The office profile comes first, then a profile shown under the current Windows
                // user name.
                Assert.Equal(new[] { "Kanzlei", Environment.UserName }, profiles);
                Assert.Equal(new[] { "Benachrichtigung \"Rechnungen\"", "Benachrichtigung \"Verträge\"" }, captions);
                Assert.Equal(new[] { "Neue Eingangsrechnungen,Offene Belege", "Verträge" }, filters);
                Assert.True(autoStart);
                var saved = Notification.Tasks(notification.UserFile);
                // Argument2 is saved as a flag word followed by a space and the task key. Here the
                // first task gets "True" and the second "False".
                Assert.Equal(new[] { "True a1", "False a2" }, saved.Select(task => (string)task.Element("ExecAction").Attribute("Argument2")));
                Assert.Equal("7200", (string)saved[0].Element("LogonTrigger").Attribute("Interval"));
                // The root's Enabled attribute is "true", matching the auto-start check box that
                // was read as checked.
                Assert.Equal("true", (string)XDocument.Load(notification.UserFile).Root.Attribute("Enabled"));
                // Saving the user's profile writes no tasks into the office file.
                Assert.Empty(Notification.Tasks(notification.OfficeFile));
            }
        }

        [Fact]
        public void AddingANotificationRunsTheWizardOnANewTask()
        {
            using (var notification = new Notification())
            {
                Notification.Write(notification.UserFile, Notification.Schedules);
                string caption = null;
                // The steps are matched in order: the add link on a view with two notifications,
                // the condition page, the filter page, and finally the view with three
                // notifications.
                using (var ui = new Ui(
                    OnSettings(2, view => Ui.ClickLink(Ui.Find<ExtendedLinkLabel>(view, "lnkAddMonitoring"))),
                    Ui.When<SelectCondition>(page => true, page =>
                    {
                        // Value 3 is the same value the fixed-times test expects back. Together
                        // with the time and weekday below, it leads to a CalendarTrigger in the
                        // saved task.
                        Ui.Find<ExtendedOptionSet>(page, "optSetTimeMonitoring").SelectedValue = 3;
                        Ui.Find<ExtendedTextBox>(page, "txtTimeStamp").Text = "08:30";
                        Ui.Find<ExtendedCheckBox>(page, "chkMonday").Checked = true;
                        // cmdEdit takes the time and the Monday check into the page before Next is
                        // clicked.
                        Ui.Find<Button>(page, "cmdEdit").PerformClick();
                        Ui.Click(page, "Next");
                    }),
                    Ui.When<SelectFilter>(page => true, page =>
                    {
                        // Checking the top-level "Belege" node gives a task whose Argument equals
                        // Notification.OffeneBelege.
                        Ui.Find<ExtendedTree>().Nodes.Single(node => node.Text == "Belege").Checked = true;
                        Ui.Click(page, "Finish");
                    }),
                    OnSettings(3, view =>
                    {
                        // The added notification is the third panel, at index 2.
                        caption = ((ExtendedCollapsiblePanel)Overview(view).Controls[2]).Caption;
                        Ui.Click(view, "OK");
                    })))
                {
                    notification.Run(SettingsWorkItem);
                    Assert.True(ui.Done);
                }

                Assert.Equal("Benachrichtigung \"Benachrichtigung 3\"", caption);
                var added = Notification.Tasks(notification.UserFile)[2];
                // Single throws unless the new task has exactly one element besides ExecAction, so
                // this also proves that only one trigger was saved.
                var trigger = added.Elements().Single(element => element.Name != "ExecAction");
                Assert.Equal("CalendarTrigger", trigger.Name.LocalName);
                // "08:30" is split into StartHour "8" and StartMinute "30", without a leading
                // zero. The Monday check box becomes DaysOfWeek "Monday".
                Assert.Equal(new[] { "TriggerTimeStamp", "8", "30", "Monday" }, new[] { "Tag", "StartHour", "StartMinute", "DaysOfWeek" }.Select(name => (string)trigger.Attribute(name)));
                Assert.Equal(Notification.OffeneBelege, (string)added.Element("ExecAction").Attribute("Argument"));
            }
        }

        [Fact]
        public void EditingANotificationChangesItsIntervalAndFilters()
        {
            using (var notification = new Notification())
            {
                Notification.Write(notification.UserFile, Notification.Schedules);
                using (var ui = new Ui(
                    OnSettings(2, view => Ui.ClickLink(Ui.Find<ExtendedLinkLabel>(Overview(view).Controls[0], "lnkEditNotification"))),
                    Ui.When<SelectCondition>(page => true, page =>
                    {
                        // 14400 is saved unchanged as the Interval of the LogonTrigger; before the
                        // edit it was 7200.
                        Ui.Find<ExtendedComboBox>(page, "cmbInterval").SelectedValue = 14400;
                        Ui.Click(page, "Next");
                    }),
                    Ui.When<SelectFilter>(page => true, page =>
                    {
                        // Before this step the first notification filtered on "Neue
                        // Eingangsrechnungen,Offene Belege". Unchecking the first filter leaves
                        // only the one whose Argument is Notification.OffeneBelege.
                        Ui.Find<ExtendedTree>().Nodes.Single(node => node.Text == "Dokumente").Nodes.Single(node => node.Text == "Neue Eingangsrechnungen").Checked = false;
                        Ui.Click(page, "Finish");
                    }),
                    OnSettings(2, view => Ui.Click(view, "OK"))))
                {
                    notification.Run(SettingsWorkItem);
                    Assert.True(ui.Done);
                }

                var edited = Notification.Tasks(notification.UserFile)[0];
                Assert.Equal("14400", (string)edited.Element("LogonTrigger").Attribute("Interval"));
                Assert.Equal(Notification.OffeneBelege, (string)edited.Element("ExecAction").Attribute("Argument"));
            }
        }

        [Fact]
        public void RemovingANotificationTakesItOutOfTheSchedule()
        {
            using (var notification = new Notification())
            {
                Notification.Write(notification.UserFile, Notification.Schedules);
                using (var ui = new Ui(
                    OnSettings(2, view => Ui.ClickLink(Ui.Find<ExtendedLinkLabel>(Overview(view).Controls[1], "lnkRemoveNotification"))),
                    OnSettings(1, view => Ui.Click(view, "OK"))))
                {
                    notification.Run(SettingsWorkItem);
                    Assert.True(ui.Done);
                }

                // Only key "a1" is still in the saved schedule.
                Assert.Equal(new[] { "a1" }, Notification.Tasks(notification.UserFile).Select(task => (string)task.Attribute("Key")));
            }
        }

        [Fact]
        public void FixedTimesAreCheckedAndDeletedThroughTheContextMenu()
        {
            using (var notification = new Notification())
            {
                Notification.Write(notification.UserFile, Notification.Schedules);
                string[] captions = null;
                bool rejected = false, accepted = false;
                int rowsLeft = -1;
                Exception addError = null, editError = null;
                using (var ui = new Ui(
                    OnSettings(2, view => Ui.ClickLink(Ui.Find<ExtendedLinkLabel>(Overview(view).Controls[1], "lnkEditNotification"))),
                    Ui.When<SelectCondition>(page => Ui.Find<ExtendedGrid>(page, "grdPointOfTimes").Rows.Count == 1, page =>
                    {
                        var grid = Ui.Find<ExtendedGrid>(page, "grdPointOfTimes");
                        // Only visible columns are taken: the time column, then the seven weekdays
                        // from Monday to Sunday.
                        captions = grid.Columns.Cast<DataGridViewColumn>().Where(column => column.Visible).Select(column => column.HeaderText).ToArray();
                        var time = Ui.Find<ExtendedTextBox>(page, "txtTimeStamp");
                        // errorProvider is a private field, read by reflection so that the error
                        // text of the time box can be checked with GetError.
                        var errors = (ErrorProvider)typeof(SelectCondition).GetField("errorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                        // OnValidating is protected, so it is called by reflection with a fresh
                        // CancelEventArgs for each input. Every one of the four inputs (hour 25,
                        // letters, negative hour, negative minute) must both set an error text and
                        // set Cancel.
                        MethodInfo validating = typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance);
                        // A marked time also keeps the focus, so it is not applied.
                        rejected = new[] { "25:00", "ab:30", "-1:00", "07:-5" }.All(text =>
                        {
                            time.Text = text;
                            var args = new CancelEventArgs();
                            validating.Invoke(time, new object[] { args });
                            return errors.GetError(time).Length > 0 && args.Cancel;
                        });
                        // A valid time must clear the error and leave Cancel false.
                        time.Text = "07:30";
                        var validArgs = new CancelEventArgs();
                        validating.Invoke(time, new object[] { validArgs });
                        accepted = errors.GetError(time).Length == 0 && !validArgs.Cancel;
                        // Raises Enter on the page through the protected OnEnter method.
                        typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { EventArgs.Empty });
                        // A row selected and deselected again leaves a new entry, which is added.
                        grid.Rows[0].Selected = true;
                        grid.ClearSelection();
                        time.Text = "12:00";
                        Ui.Find<ExtendedCheckBox>(page, "chkTuesday").Checked = true;
                        // Record.Exception catches anything the click throws, so the step still
                        // reaches Next; the result is asserted to be null afterwards.
                        addError = Record.Exception(() => Ui.Find<Button>(page, "cmdEdit").PerformClick());
                        // The point 2 pixels inside the first row's first cell is where the
                        // context menu is opened.
                        Rectangle cell = grid.GetCellDisplayRectangle(0, 0, false);
                        ContextMenuStrip menu = grid.ShowBodyContextMenu(new Point(cell.X + 2, cell.Y + 2));
                        // The first menu item deletes the first point in time. The grid goes from
                        // two rows (the old time plus 12:00 on Tuesday) to one.
                        menu.Items[0].PerformClick();
                        menu.Close();
                        // Expected to be 1: only the 12:00 Tuesday row is left.
                        rowsLeft = grid.Rows.Count;
                        // A bare hour changes the hour of the selected point in time.
                        grid.Rows[0].Selected = true;
                        // A bare "13" with no minutes.
                        time.Text = "13";
                        editError = Record.Exception(() => Ui.Find<Button>(page, "cmdEdit").PerformClick());
                        Ui.Click(page, "Next");
                    }),
                    Ui.When<SelectFilter>(page => true, page => Ui.Click(page, "Finish")),
                    OnSettings(2, view => Ui.Click(view, "OK"))))
                {
                    notification.Run(SettingsWorkItem);
                    Assert.True(ui.Done);
                }

                Assert.Equal(new[] { "Zeitpunkt", "Mo", "Di", "Mi", "Do", "Fr", "Sa", "So" }, captions);
                Assert.True(rejected);
                Assert.True(accepted);
                Assert.Null(addError);
                Assert.Equal(1, rowsLeft);
                Assert.Null(editError);
                // Deleting the first point in time leaves the other one with its weekdays, and the
                // bare hour applied to it changes only its hour.
                var trigger = Notification.Tasks(notification.UserFile)[1].Elements("CalendarTrigger").Single();
                // Traced: 12:00 on Tuesday, with the hour set to 13, is saved as 13, 0, Tuesday.
                Assert.Equal(new[] { "13", "0", "Tuesday" }, new[] { "StartHour", "StartMinute", "DaysOfWeek" }.Select(name => (string)trigger.Attribute(name)));
            }
        }

        [Fact]
        public void ANotificationSwitchedToFixedTimesOpensWithThemAgain()
        {
            using (var notification = new Notification())
            {
                Notification.Write(notification.UserFile, Notification.Schedules);
                object mode = null;
                // The same condition is used twice in the sequence, once for each opening of the
                // first notification. It holds only while Ui.Find<SelectFilter>() returns null.
                Func<bool> edit = Ui.When<SettingsView>(view => Ui.Find<SelectFilter>() == null,
                    view => Ui.ClickLink(Ui.Find<ExtendedLinkLabel>(Overview(view).Controls[0], "lnkEditNotification")));
                using (var ui = new Ui(
                    edit,
                    Ui.When<SelectCondition>(page => true, page =>
                    {
                        // Switches the first notification, saved before with a LogonTrigger, to
                        // value 3 at 08:30 with no weekday checked.
                        Ui.Find<ExtendedOptionSet>(page, "optSetTimeMonitoring").SelectedValue = 3;
                        Ui.Find<ExtendedTextBox>(page, "txtTimeStamp").Text = "08:30";
                        Ui.Find<Button>(page, "cmdEdit").PerformClick();
                        Ui.Click(page, "Next");
                    }),
                    Ui.When<SelectFilter>(page => true, page => Ui.Click(page, "Finish")),
                    edit,
                    Ui.When<SelectCondition>(page => true, page =>
                    {
                        // Read when the wizard is opened the second time; it must still be 3.
                        mode = Ui.Find<ExtendedOptionSet>(page, "optSetTimeMonitoring").SelectedValue;
                        Ui.Click(page, "Next");
                    }),
                    Ui.When<SelectFilter>(page => true, page => Ui.Click(page, "Finish")),
                    OnSettings(2, view => Ui.Click(view, "OK"))))
                {
                    notification.Run(SettingsWorkItem);
                    Assert.True(ui.Done);
                }

                Assert.Equal(3, mode);
                // After the switch the task keeps only a CalendarTrigger; the former LogonTrigger
                // is no longer saved.
                Assert.Equal(new[] { "CalendarTrigger" }, Notification.Tasks(notification.UserFile)[0].Elements().Where(element => element.Name != "ExecAction").Select(element => element.Name.LocalName));
            }
        }

        [Fact]
        public void TheOfficeProfileIsReadOnlyForAUserWhoIsNoAdministrator()
        {
            using (var notification = new Notification())
            {
                Notification.Write(notification.UserFile, Notification.Schedules);
                // An office schedule with one task, o1, which gives the office profile one
                // notification.
                Notification.Write(notification.OfficeFile, "<TaskScheduler Enabled='true'><Task Key='o1' Name='Kanzlei'>" +
                                                            "<LogonTrigger Tag='TriggerOneTime' Enabled='true' Delay='300' Interval='0' />" +
                                                            "<ExecAction Argument='" + Notification.Vertraege + "' Argument2=' o1' /></Task></TaskScheduler>");
                // Registered on the root work item before Run, so the settings see a user whose
                // IsAdmin is false.
                notification.Workplace.RootWorkItem.Services.Add<IApplicationUser>(new Clerk());
                string[] profiles = null;
                bool[] enabled = null;
                using (var ui = new Ui(
                    OnSettings(2, view =>
                    {
                        var combo = Ui.Find<ExtendedGridComboBox>(view, "cmbProfiles");
                        profiles = combo.Items.Cast<object>().Select(combo.GetItemText).ToArray();
                        // Switching to the profile of type "Office.File" makes the next step wait
                        // for that profile's single notification.
                        combo.SelectedItem = combo.Items.Cast<ISettingsProfile>().Single(profile => profile.Type == "Office.File");
                    }),
                    OnSettings(1, view =>
                    {
                        // The auto-start box and all three links must be disabled for a user who
                        // is not an administrator.
                        enabled = new Control[]
                        {
                            Ui.Find<ExtendedCheckBox>(view, "chkAutoStart"), Ui.Find<ExtendedLinkLabel>(view, "lnkAddMonitoring"),
                            Ui.Find<ExtendedLinkLabel>(view, "lnkEditNotification"), Ui.Find<ExtendedLinkLabel>(view, "lnkRemoveNotification")
                        }.Select(control => control.Enabled).ToArray();
                        // Cancel ends the run without saving; this test checks no file.
                        Ui.Click(view, "Cancel");
                    })))
                {
                    notification.Run(SettingsWorkItem);
                    Assert.True(ui.Done);
                }

                // The user profile is shown as "Name, FirstName" of the registered user, here
                // "Muster, Max", not as the Windows user name.
                Assert.Equal(new[] { "Kanzlei", "Muster, Max" }, profiles);
                Assert.Equal(new[] { false, false, false, false }, enabled);
            }
        }

        [Fact]
        public void SchedulesAreReadWithoutTheirKeysAndSavedWithThemWithoutDisabledTriggers()
        {
            using (var notification = new Notification())
            {
                // A disabled user schedule whose single task has a disabled interval trigger and
                // an enabled one-time trigger.
                Notification.Write(notification.UserFile, "<TaskScheduler Enabled='false'><Task Key='u1' Name='U'>" +
                                                          "<LogonTrigger Tag='TriggerInterval' Enabled='false' Delay='300' Interval='3600' />" +
                                                          "<LogonTrigger Tag='TriggerOneTime' Enabled='true' Delay='300' Interval='0' />" +
                                                          "<ExecAction Argument='' Argument2=' u1' /></Task></TaskScheduler>");
                Notification.Write(notification.OfficeFile, "<TaskScheduler Enabled='true'><Task Key='o1' Name='O'>" +
                                                            "<ExecAction Argument='' Argument2=' o1' /></Task></TaskScheduler>");
                var manager = notification.Service<INotificationSettingsManager>();

                // ReadData returns plain objects, cast here to ITaskScheduler; the user scheduler
                // comes before the office scheduler.
                var schedulers = manager.ReadData().Cast<ITaskScheduler>().ToList();

                Assert.Equal(new[] { "User.File", "Office.File" }, schedulers.Select(scheduler => scheduler.Type));
                // Reading drops the key after the space. The user's " u1" becomes "" and the
                // office's " o1" becomes "TRUE".
                Assert.Equal(new[] { "", "TRUE" }, schedulers.Select(scheduler => ((IExecAction)scheduler.Tasks[0].Actions[0]).Argument2));
                // Saving the schedules just read back must report success.
                Assert.True(manager.Persist(schedulers.Cast<object>().ToList()));
                var user = Notification.Tasks(notification.UserFile).Single();
                // The disabled interval trigger is left out; only the enabled one-time trigger is
                // saved.
                Assert.Equal(new[] { "TriggerOneTime" }, user.Elements("LogonTrigger").Select(trigger => (string)trigger.Attribute("Tag")));
                Assert.Equal(" u1", (string)user.Element("ExecAction").Attribute("Argument2"));
                // Saving appends the key again after a space, so " u1" and "TRUE o1" are written.
                Assert.Equal("TRUE o1", (string)Notification.Tasks(notification.OfficeFile).Single().Element("ExecAction").Attribute("Argument2"));
            }
        }

        [Fact]
        public void AnUnreadableScheduleGivesAnEmptyOne()
        {
            using (var notification = new Notification())
            {
                // The user file does not hold XML.
                Notification.Write(notification.UserFile, "kein XML");

                // ReadData still returns a scheduler of type "User.File" first, without tasks and
                // without throwing.
                var user = notification.Service<INotificationSettingsManager>().ReadData().Cast<ITaskScheduler>().First();

                Assert.Equal("User.File", user.Type);
                Assert.Empty(user.Tasks);
            }
        }

        /// <summary>
        /// A user who is not an administrator. Name and FirstName give the "Muster, Max" profile
        /// text checked in the office test.
        /// </summary>
        private sealed class Clerk : IApplicationUser
        {
            public string UserAccountIdentifier => Environment.UserName;

            public string Name => "Muster";

            public string FirstName => "Max";

            public bool IsAdmin => false;
        }
    }
}
