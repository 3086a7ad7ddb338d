/*
 * Grid hints for a property of a row type, read by the notification's grid presentation: shown or
 * not, sort, format and style, width in percent of the grid, alignment, a value that sets a font
 * style, the comparer, and the component, environment and Eo basis a column needs. Unset members
 * keep their defaults, so a property is hidden unless Visible is set.
 */
using System;

namespace PeldeRel.Notification.Interface
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ListInfoAttribute : Attribute
    {
        public bool ValueMember { get; set; }

        public bool Visible { get; set; }

        public bool Sort { get; set; }

        public bool Descending { get; set; }

        public string Format { get; set; }

        public string ConditionValue { get; set; }

        public FormatStyles ConditionStyle { get; set; }

        public string Style { get; set; }

        public int WidthPercent { get; set; }

        public ColumnAlignment DataAlignment { get; set; }

        public SortComparer SortComparer { get; set; }

        public string InstalledComponent { get; set; }

        public InstalledEnvironments InstalledEnvironment { get; set; }

        public InstalledEOBasis InstalledEOBasis { get; set; }
    }
}
