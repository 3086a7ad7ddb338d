/*
 * Overview entry that adds lock and availability flags to the standard data and can delete its
 * backing item. When the entry is disposed while marked deleted, the base class calls
 * DeletePhysically. That method deletes the folder or filter object stored in the custom
 * dictionary.
 */
using System;
using System.Collections.Generic;
using PeldeRel.Notification.Interface;
using Torderel.Framework.Compression;
using Torderel.Framework.Diagnostics;

namespace PeldeRel.Notification.Presentation
{
    internal sealed class OverviewEntryData : ItemExplorerBaseStandardData, IOverviewEntryData
    {
        public OverviewEntryData(string name, string key, Dictionary<string, object> customDictionary)
            : base(name, key, customDictionary)
        {
        }

        public OverviewEntryData(string name, string key)
            : this(name, key, new Dictionary<string, object>())
        {
        }

        public OverviewEntryData(string name)
            : this(name, Guid.NewGuid().ToString())
        {
        }

        public bool IsLocked { get; set; }

        public bool IsAvailable { get; set; }

        /// <summary>
        /// The folder key takes precedence. If "LocatorKey.Folder" is present, the filter key is
        /// never checked, even when the folder value is not an IFolder.
        /// </summary>
        protected override void DeletePhysically()
        {
            using (Tracer.TraceMethod())
            {
                // A null dictionary, or one that has neither key, makes deletion a no-op.
                if (CustomDataDictionary == null)
                {
                    return;
                }

                if (CustomDataDictionary.ContainsKey("LocatorKey.Folder"))
                {
                    if (CustomDataDictionary["LocatorKey.Folder"] is IFolder locatorFolder)
                    {
                        locatorFolder.Delete();
                    }
                }
                else if (CustomDataDictionary.ContainsKey("LocatorKey.Filter"))
                {
                    if (CustomDataDictionary["LocatorKey.Filter"] is IExtendedFilter filter)
                    {
                        filter.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Like the base Clone, this gives a new GUID key and shares the dictionary instance. It
        /// returns an OverviewEntryData and also copies IsAvailable and IsLocked.
        /// </summary>
        public override object Clone()
        {
            using (Tracer.TraceMethod())
            {
                var name = Name;
                var clone = new OverviewEntryData(name, Guid.NewGuid().ToString(), CustomDataDictionary)
                {
                    IsAvailable = IsAvailable,
                    IsLocked = IsLocked,
                    IsStandard = IsStandard,
                };
                Tracer.SetMethodReturnValue(clone);
                return clone;
            }
        }

        /// <summary>
        /// Returns the key, so string conversions show the key rather than the name.
        /// </summary>
        public override string ToString()
        {
            return Key;
        }
    }
}
