/*
 * Standard data record for item explorer entries, holding a name, a key, a custom data dictionary,
 * and standard and deletion flags. Disposing it runs DeletePhysically when MarkedDeleted is set.
 * This lets a derived class remove the underlying item only at dispose time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using PeldeRel.Notification.Interface;
using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics;

namespace PeldeRel.Notification.Presentation
{
    public class ItemExplorerBaseStandardData : IItemExplorerStandardData
    {
        public ItemExplorerBaseStandardData(String name, String key, Dictionary<String, object> customDictionary)
        {
            using (Tracer.TraceMethod(name, key, customDictionary))
            {
                Name = name;
                Key = key;
                CustomDataDictionary = customDictionary;
            }
        }
        public ItemExplorerBaseStandardData(String name, String key)
            : this(name, key, new Dictionary<String, object>())
        {
        }

        /// <summary>
        /// Name-only construction chains down with a new GUID key and an empty dictionary.
        /// </summary>
        public ItemExplorerBaseStandardData(String name)
            : this(name, Guid.NewGuid().ToString())
        {
        }

        public String Name { get; set; }

        public String Key { get; protected set; }

        public Dictionary<String, object> CustomDataDictionary { get; private set; }

        public bool IsStandard { get; set; }

        public bool MarkedDeleted { get; set; }

        protected virtual void DeletePhysically()
        {
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "clone", Justification = "The disposable objects are not used in this method.")]
        public virtual object Clone()
        {
            using (Tracer.TraceMethod())
            {
                var clone = new ItemExplorerBaseStandardData(Name)
                {
                    IsStandard = IsStandard,
                    CustomDataDictionary = CustomDataDictionary,
                    Key = Guid.NewGuid().ToString()
                };
                Tracer.SetMethodReturnValue(clone);
                return clone;
            }
        }

        public void Dispose()
        {
            using (Tracer.TraceMethod())
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Only an explicit Dispose call (disposing true) can lead to deletion; with false the
        /// method returns at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            using (Tracer.TraceMethod(disposing))
            {
                if (!disposing)
                {
                    return;
                }

                if (((IItemExplorerStandardData)this).MarkedDeleted)
                {
                    // DeletePhysically is empty here, and OverviewEntryData overrides it.
                    DeletePhysically();
                }
            }
        }
    }
}
