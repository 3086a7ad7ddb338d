/*
 * Drop-down hints for a property of a row type shown in a grid combo box: shown or not, position,
 * sort and its position, comparer, format, style, width in percent and how typed text is matched.
 */
using System;

namespace PeldeRel.Notification.Interface
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ListDropDownInfoAttribute : Attribute
    {
        public bool Visible { get; set; }

        public int Position { get; set; }

        public bool Sort { get; set; }

        public int SortPosition { get; set; }

        public SortComparer SortComparer { get; set; }

        public bool Descending { get; set; }

        public string Format { get; set; }

        public string Style { get; set; }

        public int WidthPercent { get; set; }

        public DropDownSearchStrategy SearchStrategy { get; set; }
    }
}
