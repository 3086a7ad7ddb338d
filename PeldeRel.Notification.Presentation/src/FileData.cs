/*
 * Plain data rows for the check-task list. A FileData holds a task's key, its name, the raw filter
 * argument and the parsed filters. Each Filter holds a GUID, a display name and the last-check
 * text, and ListInfo marks which of these columns are visible.
 */
using System;
using System.Collections.Generic;
using PeldeRel.Notification.Interface;

namespace PeldeRel.Notification.Presentation
{
    public class FileData
    {
        [ListInfo(Visible = false)]
        public string Guid { get; set; }
        [ListInfo(Visible = true)]
        public string Name { get; set; }
        [ListInfo(Visible = false)]
        public string FilterGuid { get; set; }
        public IList<Filter> Filter { get; set; }
    }

    public class Filter
    {
        [ListInfo(Visible = false, WidthPercent = 10)]
        public string Guid { get; set; }
        [ListInfo(Visible = true, WidthPercent = 60)]
        public string Name { get; set; }
        [ListInfo(Visible = true, WidthPercent = 30)]
        public string LastCheck { get; set; }
    }
}
