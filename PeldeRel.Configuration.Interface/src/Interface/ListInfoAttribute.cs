/*
 * Carries list-grid hints for a property: visibility, sort, format, width, alignment and
 * conditions tied to installed components or environments, with at most one per property. Unset
 * bools stay false and numbers stay zero, so a property without Visible = true is hidden. For
 * example, FieldMappingListPresentation sets widths of 30, 20 and 40 percent and marks only the
 * mask field for sorting.
 */
using System;

namespace PeldeRel.Configuration.Interface
{
    /// <summary>
    /// Used to provide list related informations for a property in the GUI
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ListInfoAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets ValueMember.
        /// </summary>
        public bool ValueMember { get; set; }

        /// <summary>
        /// Gets or sets Visible.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Gets or sets Sort.
        /// </summary>
        public bool Sort { get; set; }

        /// <summary>
        /// Gets or sets Descending.
        /// </summary>
        public bool Descending { get; set; }

        /// <summary>
        /// Gets or sets Format.
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Gets or sets ConditionValue.
        /// </summary>
        public string ConditionValue { get; set; }

        /// <summary>
        /// Gets or sets ConditionStyle.
        /// </summary>
        public FormatStyles ConditionStyle { get; set; }

        /// <summary>
        /// Gets or sets Style.
        /// </summary>
        public string Style { get; set; }

        /// <summary>
        /// Gets or sets WidthPercent.
        /// </summary>
        public int WidthPercent { get; set; }

        /// <summary>
        /// Gets or sets DataAlignment.
        /// </summary>
        public ColumnAlignment DataAlignment { get; set; }

        /// <summary>
        /// Gets or sets SortComparer.
        /// </summary>
        public SortComparer SortComparer { get; set; }

        /// <summary>
        /// Gets or sets InstalledComponent.
        /// </summary>
        public string InstalledComponent { get; set; }

        /// <summary>
        /// Gets or sets the installed environments.
        /// </summary>
        public InstalledEnvironments InstalledEnvironment { get; set; }
        /// <summary>
        /// Holds the enum's default value unless set. None of the uses here set it,
        /// InstalledEnvironment or InstalledComponent, so those conditions stay at their defaults
        /// for every property shown.
        /// </summary>
        public InstalledEoBasis InstalledEoBasis { get; set; }
    }
}
