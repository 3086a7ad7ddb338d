/*
 * Reads and saves the notification schedules of the user and the office, lists the profiles and
 * the filters (saved queries) a notification can check, and fills an item explorer with the
 * contexts and their filters.
 */
using System.Collections.Generic;
using Torderel.Framework.MicroParts.ItemExplorer;
using Torderel.Framework.PresentationModel;

namespace PeldeRel.Notification.Interface
{
    public interface INotificationSettingsManager
    {
        IList<ISchedulerFilter> Filter { get; }

        IList<ISettingsProfile> Profiles { get; }

        IList<object> ReadData();

        bool Persist(IList<object> scheduler);

        IItemExplorerWorkItem CreateItemExplorerEntries(string key, UIWorkItem ownerWorkItem, bool isUserFile);
    }
}
