/*
 * A notification's run on weekdays from a start time (see ICalendarTrigger); new ones are in force.
 */
using System;
using System.Collections.Generic;

namespace PeldeRel.Notification.Interface
{
    public sealed class CalendarTrigger : ICalendarTrigger
    {
        public string Type => "CalendarTrigger";

        public string Tag { get; set; }

        public bool Enabled { get; set; } = true;

        public IList<DayOfWeek> DaysOfWeek { get; } = new List<DayOfWeek>();

        public int StartHour { get; set; }

        public int StartMinute { get; set; }

        public int Interval { get; set; }
    }
}
