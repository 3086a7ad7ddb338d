/*
 * The host stand-in's entry of the settings dialog's tree (see ISettingsDialogItem): the dialog
 * gives a plug-in its root entry, under which the plug-in adds its pages.
 */
using System.Collections.Generic;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.MicroParts.SettingsDialog
{
    public sealed class SettingsDialogItem : ISettingsDialogItem
    {
        public SettingsDialogItem(string key, string caption, ISettingsDialogSmartPart smartPart, WorkItem workItem)
        {
            Key = key;
            Caption = caption;
            SmartPart = smartPart;
            WorkItem = workItem;
        }

        public string Key { get; }

        public string Caption { get; }

        public ISettingsDialogSmartPart SmartPart { get; }

        public WorkItem WorkItem { get; }

        public string Description { get; set; }

        public IList<SettingsDialogItem> Items { get; } = new List<SettingsDialogItem>();

        public ISettingsDialogItem AddItem(string key, string caption, ISettingsDialogSmartPart smartPart, WorkItem workItem)
        {
            var item = new SettingsDialogItem(key, caption, smartPart, workItem);
            Items.Add(item);
            return item;
        }
    }
}
