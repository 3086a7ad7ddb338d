/*
 * Carries drop-down hints for a property, and AllowMultiple = false allows only one per property.
 * Unset members keep their defaults, so a property is hidden, unsorted and of zero width unless
 * the attribute says otherwise. Field's mask-name property, for example, sets Visible = true.
 */
using System;

namespace PeldeRel.Configuration.Interface
{
    /// <summary>
    /// Used to provide drop down information for a property in the GUI
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ListDropDownInfoAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets Visible.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Gets or sets Position.
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Gets or sets Sort.
        /// </summary>
        public bool Sort { get; set; }

        /// <summary>
        /// Gets or sets SortPosition.
        /// </summary>
        public int SortPosition { get; set; }

        /// <summary>
        /// Gets or sets SortComparer.
        /// </summary>
        public SortComparer SortComparer { get; set; }

        /// <summary>
        /// Gets or sets Descending.
        /// </summary>
        public bool Descending { get; set; }

        /// <summary>
        /// Gets or sets Format.
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Gets or sets Style.
        /// </summary>
        public string Style { get; set; }

        /// <summary>
        /// Gets or sets WidthPercent.
        /// </summary>
        public int WidthPercent { get; set; }
        
        /// <summary>
        /// Field sets this to StartsWith on its one visible drop-down column; when unset it holds
        /// the enum's default value.
        /// </summary>
        public DropDownSearchStrategy SearchStrategy { get; set; }
    }
}
