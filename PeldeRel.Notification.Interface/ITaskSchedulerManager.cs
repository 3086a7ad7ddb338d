/*
 * Keeps the notification schedules: the settings file of a user (by the user account's id) and of
 * the office, read and written in a settings context of the workplace, and a new empty schedule.
 */
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Notification.Interface
{
    public interface ITaskSchedulerManager
    {
        string GetSettingsForUser(string userAccountIdentifier);

        string GetSettingsForOffice();

        /// <summary>The schedule of the file, or null when there is none.</summary>
        ITaskScheduler ReadTaskSchedulerSettings(WorkItem workItem, string settingsContextKey, string fileName);

        void WriteTaskSchedulerSettings(WorkItem workItem, string settingsContextKey, string fileName, ITaskScheduler taskScheduler);

        ITaskScheduler CreateTaskScheduler();
    }
}
