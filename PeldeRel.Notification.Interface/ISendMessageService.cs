/*
 * The notification's messages: the name of a filter by its GUID, and a notification sent to the
 * user for filters (comma-separated GUIDs) under a name, shown for lifetime seconds, also when the
 * filters found nothing new (force).
 */
namespace PeldeRel.Notification.Interface
{
    public interface ISendMessageService
    {
        string GetFilterName(string filterGuid);

        void SendMessage(string filterGuids, string name, int lifetime, bool force);
    }
}
