/*
 * Data object behind an explorer subentry, carrying a name, a key and a custom dictionary that
 * holds the folder or filter it stands for. Deleting it physically deletes that folder or filter,
 * and cloning gives a copy with a fresh key that shares the dictionary. The shorter constructors
 * supply an empty dictionary and, when no key is given, a new Guid string.
 */
namespace PeldeRel.Notification.Presentation
{
    using PeldeRel.Notification.Interface;
    using Torderel.Framework.Collections;
    using Torderel.Framework.Compression;
    using Torderel.Framework.Diagnostics;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Defines the <see cref="OverviewSubentryData" />
    /// </summary>
    internal sealed class OverviewSubentryData : ItemExplorerBaseStandardData, IOverviewSubentryData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OverviewSubentryData"/> class.
        /// </summary>
        /// <param name="name">The name<see cref="string"/></param>
        /// <param name="key">The key<see cref="string"/></param>
        /// <param name="customDictionary">The customDictionary<see cref="Dictionary{string, object}"/></param>
        public OverviewSubentryData(string name, string key, Dictionary<string, object> customDictionary) : base(name, key, customDictionary) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="OverviewSubentryData"/> class.
        /// </summary>
        /// <param name="name">The name<see cref="string"/></param>
        /// <param name="key">The key<see cref="string"/></param>
        public OverviewSubentryData(string name, string key) : this(name, key, new Dictionary<string, object>()) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="OverviewSubentryData"/> class.
        /// </summary>
        /// <param name="name">The name<see cref="string"/></param>
        public OverviewSubentryData(string name) : this(name, Guid.NewGuid().ToString()) { }

        /// <summary>
        /// Gets or sets a value indicating whether IsLocked.
        /// </summary>
        public bool IsLocked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsAvailable.
        /// </summary>
        public bool IsAvailable { get; set; }

        /// <summary>
        /// The DeletePhysically.
        /// </summary>
        protected override void DeletePhysically()
        {
            using (Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.OverviewSubentryData.DeletePhysically", this))
            {
                // A null dictionary makes physical deletion do nothing.
                if (CustomDataDictionary != null)
                {
                    // The folder key is checked first; when it is present the filter key is never
                    // looked at, even if the folder value is not an IFolder.
                    if (CustomDataDictionary.ContainsKey("LocatorKey.Folder"))
                    {
                        if (CustomDataDictionary["LocatorKey.Folder"] is IFolder folder)
                        {
                            folder.Delete();
                        }
                    }
                    else if (CustomDataDictionary.ContainsKey("LocatorKey.Filter"))
                    {
                        // Only an IExtendedFilter value is deleted; any other value under the
                        // filter key is ignored.
                        if (CustomDataDictionary["LocatorKey.Filter"] is IExtendedFilter query)
                        {
                            query.Delete();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The Clone.
        /// </summary>
        /// <returns>The <see cref="OverviewSubentryData"/>.</returns>
        public override object Clone()
        {
            using (var methodTrace = Tracer.TraceMethod(Level.DebugLevel1, "PeldeRel.Notification.Presentation.OverviewSubentryData.Clone", this))
            {
                var name = Name;
                // A new Guid key per clone keeps the copy distinct from its source, while name and
                // flags match.
                var key = Guid.NewGuid().ToString();
                // The custom dictionary is passed by reference, so the clone points at the same
                // folder or filter, and deleting either one deletes that same object.
                var result = new OverviewSubentryData(name, key, CustomDataDictionary)
                {
                    IsAvailable = IsAvailable,
                    IsLocked = IsLocked,
                    IsStandard = IsStandard,
                };

                Tracer.SetMethodReturnValue(methodTrace, result);

                return result;
            }
        }
    }
}
