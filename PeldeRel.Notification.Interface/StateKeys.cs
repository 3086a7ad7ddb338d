/*
 * The keys of the work item state the notification's settings views and controllers share.
 */
namespace PeldeRel.Notification.Interface
{
    public static class StateKeys
    {
        public const string StateSettingsSchedulerScheduledObject = "PeldeRel.Notification.StateKeys.StateSettingsSchedulerScheduledObject";
        public const string StateSettingsSchedulerTopmost = "PeldeRel.Notification.StateKeys.StateSettingsSchedulerTopmost";
        public const string StateSettingsSchedulerFilter = "PeldeRel.Notification.StateKeys.StateSettingsSchedulerFilter";
        public const string FileType = "PeldeRel.Notification.StateKeys.FileType";
    }
}
