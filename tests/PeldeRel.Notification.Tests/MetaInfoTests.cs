/*
 * Test of the administrators' overview of the check tasks (the meta-info work item): the office's
 * and the user's tasks with their filters and last checks, and the test notification a double
 * click sends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PeldeRel.Notification.Presentation;
using Torderel.Framework.Messages;
using Torderel.Framework.Windows.Controls;
using Xunit;

namespace PeldeRel.Notification.Tests
{
    public class MetaInfoTests
    {
        [Fact]
        public void OverviewListsTheCheckTasksAndSendsATestNotification()
        {
            // The last-check files are named after each check's id in the shared temp folder; only
            // the first gets a time written, the second is listed so the finally block removes it
            // once the test notification creates it.
            string lastCheck = Path.GetTempPath() + "lastDMSDocCheck" + Notification.Rechnungen + ".txt";
            string[] checks = { lastCheck, Path.GetTempPath() + "lastDMSDocCheck" + Notification.OffeneBelege + ".txt" };
            using (var notification = new Notification())
            {
                // The user's file gets the two shared schedules, the office's file a single task,
                // Kanzlei, running the contracts check.
                Notification.Write(notification.UserFile, Notification.Schedules);
                Notification.Write(notification.OfficeFile, "<TaskScheduler Enabled='true'><Task Key='o1' Name='Kanzlei'>" +
                                                            "<ExecAction Argument='" + Notification.Vertraege + "' Argument2=' o1' /></Task></TaskScheduler>");
                File.WriteAllText(lastCheck, "01.02.2026 10:00");
                var messages = (MessageManager)notification.Service<IMessageManager>();
                // Messages the run shows are answered with OK, so the test goes on without a
                // window waiting for input.
                messages.Answer = MessageResult.OK;
                try
                {
                    notification.Run("PeldeRel.Notification.MetaInfoWorkItem");
                    // The overview is found among the open forms; Single fails unless the work
                    // item showed exactly one.
                    var view = Application.OpenForms.Cast<Form>().SelectMany(form => form.Controls.OfType<MetaInfoView>()).Single();
                    var office = Ui.Find<ExtendedGrid>(view, "lstOffice");
                    var user = Ui.Find<ExtendedGrid>(view, "lstUser");
                    var users = user.Rows.Cast<DataGridViewRow>().Select(row => (FileData)row.DataBoundItem).ToList();

                    Assert.Equal(new[] { "Kanzlei" }, office.Rows.Cast<DataGridViewRow>().Select(row => ((FileData)row.DataBoundItem).Name));
                    Assert.Equal(new[] { "Rechnungen", "Verträge" }, users.Select(data => data.Name));
                    // The first user task lists both filters of its ExecAction argument in order;
                    // the filter with a written file shows its time, the other an empty last
                    // check.
                    Assert.Equal(new[] { "Neue Eingangsrechnungen|01.02.2026 10:00", "Offene Belege|" },
                                 users[0].Filter.Select(filter => filter.Name + "|" + filter.LastCheck));
                    // Only the Name column of the user list is visible.
                    Assert.Equal(new[] { "Name" }, user.Columns.Cast<DataGridViewColumn>().Where(column => column.Visible).Select(column => column.DataPropertyName));

                    // OnCellDoubleClick is protected, so the double click on the first row's first
                    // cell is raised through reflection.
                    typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                                        .Invoke(user, new object[] { new DataGridViewCellEventArgs(0, 0) });

                    var sent = messages.Shown.Single();
                    Assert.Equal("PeldeRel.Notification.Message", sent.Key);
                    // The test notification names the task and both its filters, and sending it
                    // replaces the stored time and creates the other filter's file.
                    Assert.Equal(new object[] { "Rechnungen", "Neue Eingangsrechnungen", "Offene Belege" }, sent.Value);
                    Assert.NotEqual("01.02.2026 10:00", File.ReadAllText(lastCheck));
                    Assert.True(File.Exists(checks[1]));
                    view.FindForm().Close();
                }
                finally
                {
                    // These files lie in the shared temp folder, outside the folder the
                    // Notification's Dispose deletes, so they are removed here even when an
                    // assertion fails.
                    foreach (string check in checks)
                        File.Delete(check);
                }
            }
        }
    }
}
