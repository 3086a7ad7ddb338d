/*
 * One incorrect value of an issue document, as the manual cleansing shows it: its caption and
 * value, whether it can be changed, its preallocation, whether it must be filled, its place, whether
 * a change of it asks the plug-in for the other drop-downs again, whether its value takes part in
 * the key of the issue groups, and the drop-down's visible columns and value column.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper
{
    public class DQToolPropertyItem
    {
        public string DisplayName { get; set; }

        public string Value { get; set; }

        public bool IsEditable { get; set; }

        public DQToolPreallocationMode PreallocationMode { get; set; }

        public bool IsMandatory { get; set; }

        public int SortOrder { get; set; }

        public bool NotifiesChange { get; set; }

        public bool IsUsedForGroupKey { get; set; }

        public bool IsBrowsable { get; set; }

        public IList<string> VisibleColumnsInManualCleansingDropDown { get; } = new List<string>();

        public string ValueColumn { get; set; }

        public static DQToolPropertyItem CreatePropertyItem(string displayName, string value, bool isEditable,
            DQToolPreallocationMode preallocationMode = DQToolPreallocationMode.No, bool isMandatory = false, int sortOrder = 0,
            bool notifiesChange = false, bool isUsedForGroupKey = false, bool isBrowsable = false)
        {
            return new DQToolPropertyItem
            {
                DisplayName = displayName,
                Value = value,
                IsEditable = isEditable,
                PreallocationMode = preallocationMode,
                IsMandatory = isMandatory,
                SortOrder = sortOrder,
                NotifiesChange = notifiesChange,
                IsUsedForGroupKey = isUsedForGroupKey,
                IsBrowsable = isBrowsable
            };
        }
    }
}
