/*
 * A saved query that a notification can check (a filter), by its id and name, and whether the
 * notification being edited checks it. The grid of a notification shows its name.
 */
using System;
using System.ComponentModel;

namespace PeldeRel.Notification.Interface
{
    public interface ISchedulerFilter : INotifyPropertyChanged
    {
        Guid Identifier { get; set; }

        [ListInfo(Visible = true, WidthPercent = 100)]
        string Name { get; set; }

        bool IsSelected { get; set; }
    }
}
