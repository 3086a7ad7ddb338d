/*
 * Explorer presentation for a subentry that can show how many entries match it. RefreshCount runs
 * the query stored under "LocatorKey.Filter" in the additional data through CountEntriesDelegate
 * and stores the result in Count, which raises a property change for the view. Clone gives a copy
 * with a fresh key that shares the additional data.
 */
namespace PeldeRel.Notification.Presentation
{
    using PeldeRel.Notification.Interface;
    using Torderel.Framework.Collections;
    using Torderel.Framework.Diagnostics;
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// OverviewSubentry.
    /// </summary>
    internal sealed class OverviewSubentry : ItemExplorerBasePresentation, IOverviewSubentryPresentation
    {
        /// <summary>
        /// Additional Data.
        /// </summary>
        private readonly IDictionary<string, object> additionalData;

        /// <summary>
        /// Count.
        /// </summary>
        private int? count;

        /// <summary>
        /// SortOrder.
        /// </summary>
        private int sortOrder;

        /// <summary>
        /// Initializes a new instance of the <see cref="OverviewSubentry"/> class.
        /// </summary>
        /// <param name="additionalData">Additional Data</param>
        public OverviewSubentry(IDictionary<string, object> additionalData)
        {
            using (Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.OverviewSubentry.ctor", this, additionalData))
            {
                // The dictionary is kept by reference, so clones and the original see the same
                // entries and any later changes to it.
                this.additionalData = additionalData;
            }
        }

        /// <summary>
        /// Gets or sets the entry count.
        /// </summary>
        public int? Count
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.OverviewSubentry.get_Count", this))
                {
                    Tracer.SetMethodReturnValue(methodTrace, count);
                    return count;
                }
            }

            set
            {
                using (Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.OverviewSubentry.set_Count", this, value))
                {
                    count = value;
                    // Raised on every set, even when the value is unchanged, so bound views
                    // refresh after each RefreshCount.
                    FirePropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Count"));
                }
            }
        }

        /// <summary>
        /// Gets or sets the Dummy.
        /// </summary>
        public string Dummy { get; internal set; }

        /// <summary>
        /// Gets or sets the sort order.
        /// </summary>
        public int SortOrder
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.OverviewSubentry.get_SortOrder", this))
                {
                    Tracer.SetMethodReturnValue(methodTrace, sortOrder);
                    return sortOrder;
                }
            }

            set
            {
                using (Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.OverviewSubentry.set_SortOrder", this, value))
                {
                    sortOrder = value;
                }
            }
        }

        /// <summary>
        /// Gets the additional data.
        /// </summary>
        /// <returns>Additional Data</returns>
        public IDictionary<string, object> GetAdditionalData()
        {
            using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.OverviewSubentry.GetAdditionalData", this))
            {
                Tracer.SetMethodReturnValue(methodTrace, additionalData);
                return additionalData;
            }
        }

        /// <summary>
        /// Counts the entries.
        /// </summary>
        public CountEntries CountEntriesDelegate { get; set; }

        /// <summary>
        /// Refreshs the count.
        /// </summary>
        public void RefreshCount()
        {
            using (Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.OverviewSubentry.RefreshCount", this))
            {
                // Does nothing unless a delegate is set and the additional data holds the filter
                // key; Count then keeps its previous value.
                if (CountEntriesDelegate != null && additionalData != null && additionalData.ContainsKey("LocatorKey.Filter"))
                {
                    // A value under the filter key that is not an IExtendedFilter is skipped
                    // without error.
                    if (additionalData["LocatorKey.Filter"] is IExtendedFilter queryToExecute)
                    {
                        // The query is turned into an executable filter and counted with
                        // FilterByCriteria.FilterArchive; assigning through the property rather
                        // than the field fires the change event.
                        Count = CountEntriesDelegate(queryToExecute.CreateExecutableFilter(), FilterByCriteria.FilterArchive);
                    }
                }
            }
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>Clone of this instance.</returns>
        public override object Clone()
        {
            using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.OverviewSubentry.Clone", this))
            {
                var result = new OverviewSubentry(additionalData);

                if (!string.IsNullOrEmpty(Hint))
                {
                    result.Hint = Hint;
                }

                if (Image != null)
                {
                    // The image is cloned rather than shared, so each copy holds its own image
                    // object.
                    result.Image = Image.Clone() as Image;
                }

                result.Text = Text;
                result.Visible = Visible;
                // Each clone gets a new Guid key, so it never shares a key with its source; Name,
                // Count, SortOrder, Dummy and CountEntriesDelegate are not carried over.
                result.Key = Guid.NewGuid().ToString();

                Tracer.SetMethodReturnValue(methodTrace, result);

                return result;
            }
        }
    }
}
