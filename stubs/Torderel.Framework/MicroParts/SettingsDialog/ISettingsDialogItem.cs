/*
 * Stand-in for an entry of the tree of the host's settings dialog (Torderel.Framework.MicroParts
 * .SettingsDialog.ISettingsDialogItem): a page by its key and caption, with its view (none for a
 * node that only groups) and the work item behind it, and its description; AddItem adds an entry
 * below.
 */
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.MicroParts.SettingsDialog
{
    public interface ISettingsDialogItem
    {
        string Description { get; set; }

        ISettingsDialogItem AddItem(string key, string caption, ISettingsDialogSmartPart smartPart, WorkItem workItem);
    }
}
