/*
 * A notification that runs on its weekdays from a start time on, then every Interval seconds
 * (0: once a day).
 */
using System;
using System.Collections.Generic;

namespace PeldeRel.Notification.Interface
{
    public interface ICalendarTrigger : ITrigger
    {
        IList<DayOfWeek> DaysOfWeek { get; }

        int StartHour { get; set; }

        int StartMinute { get; set; }

        int Interval { get; set; }
    }
}
