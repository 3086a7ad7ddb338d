/*
 * Base presentation object for item explorer entries, implementing IPresentation with fields for
 * key, name, text, hint and images. The Name, Text and Hint setters raise PropertyChanged through
 * FirePropertyChanged, but only when the value actually changes. AddDeferredAction folds a
 * sequence of created, updated and removed notifications into one pending result, which is read
 * back through DeferredActionResult. The binding and resource-update members are virtual, so
 * derived classes can override them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel;

namespace PeldeRel.Notification.Presentation
{
    public class ItemExplorerBasePresentation : IPresentation
    {
        #region private variables
        /// <summary>
        /// The pending net action for this entry, changed only by AddDeferredAction. It starts at
        /// the enum's default value.
        /// </summary>
        private ItemExplorerEntryAction deferredActionResult;
        private string key;
        private string text;
        private string name;
        private string hint;
        #endregion

        #region constructor
        /// <summary>
        /// Leaves the key and all other fields unset. Clone uses this constructor and then assigns
        /// a new key.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The disposable objects are not used in this method.")]
        public ItemExplorerBasePresentation()
        {

        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The disposable objects are not used in this method.")]
        public ItemExplorerBasePresentation(String key)
        {
            using (Tracer.TraceMethod(key))
            {
                this.key = key;
            }
        }
        #endregion

        #region propperties

        public virtual String Name
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(name);
                    return name;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    // The comparison is by string value, so assigning an equal string raises no
                    // event.
                    if (name != value)
                    {
                        name = value;
                        FirePropertyChanged(this, new PropertyChangedEventArgs("Name"));
                    }
                }
            }
        }

        public String Hint
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(hint);
                    return hint;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (hint == value)
                    {
                        return;
                    }
                    hint = value;
                    FirePropertyChanged(this, new PropertyChangedEventArgs("Hint"));
                }
            }
        }

        /// <summary>
        /// Plain auto-property, so changing Image or LargeImage raises no PropertyChanged.
        /// </summary>
        public virtual Image Image { get; set; }

        public virtual String Text
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(text);
                    return text;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (text != value)
                    {
                        text = value;
                        FirePropertyChanged(this, new PropertyChangedEventArgs("Text"));
                    }
                }
            }
        }

        public virtual Image LargeImage { get; set; }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The disposable objects are not used in this method.")]
        public virtual IPresentationManager Manager
        {
            // Always returns null at this level.
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(null);
                    return null;
                }
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The disposable objects are not used in this method.")]
        public virtual ReadOnlyCollection<IPresentationBinding> PresentationBindings
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // A new, empty read-only collection is built on every read, so callers cannot
                    // add bindings through it.
                    var returnValue = new ReadOnlyCollection<IPresentationBinding>(new List<IPresentationBinding>());
                    Tracer.SetMethodReturnValue(returnValue);
                    return returnValue;
                }
            }
        }

        public virtual String ResourceDataHandlerRef { get; set; }

        public virtual Boolean Visible { get; set; }

        public virtual String Key
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(key);
                    return key;
                }
            }
            // Unlike Name, Text and Hint, setting Key raises no PropertyChanged event.
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    key = value;
                }
            }
        }

        public virtual ItemExplorerEntryAction DeferredActionResult
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(deferredActionResult);
                    return deferredActionResult;
                }
            }
        }

        #endregion

        #region functions
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The disposable objects are not used in this method.")]
        public virtual object Clone()
        {
            using (Tracer.TraceMethod())
            {
                var clone = new ItemExplorerBasePresentation();
                if (!String.IsNullOrEmpty(Hint))
                {
                    clone.Hint = Hint;
                }
                if (Image != null)
                {
                    // Image.Clone makes a separate image, so disposing the clone's image leaves
                    // the original's image intact.
                    clone.Image = Image.Clone() as Image;
                }

                clone.Text = Text;
                clone.Visible = Visible;
                // The new key means the clone and its source never share a key.
                clone.Key = Guid.NewGuid().ToString();

                Tracer.SetMethodReturnValue(clone);
                return clone;
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The disposable objects are not used in this method.")]
        public virtual IPresentationBinding AddNewPresentationBinding(object target, String targetPropertyName, String sourcePropertyName)
        {
            using (Tracer.TraceMethod(target, targetPropertyName, sourcePropertyName))
            {
                throw new NotImplementedException();
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The disposable objects are not used in this method.")]
        public virtual IPresentationBinding AddNewPresentationBinding(IPresentationAdapter presentationAdapter)
        {
            using (Tracer.TraceMethod(presentationAdapter))
            {
                throw new NotImplementedException();
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The disposable objects are not used in this method.")]
        public virtual IPresentationBinding GetPresentationBinding(String key)
        {
            using (Tracer.TraceMethod(key))
            {
                throw new NotImplementedException();
            }
        }

        public virtual void RemovePresentationBinding(String key)
        {
        }

        public virtual void RemovePresentationBinding(IPresentationBinding presentationBindingToRemove)
        {
        }

        public virtual void Update(String resourceDataHandlerKey)
        {
        }

        public virtual void Update(String resourceDataHandlerKey, Boolean useFallback)
        {
        }

        public virtual void Update()
        {
        }

        public virtual void UpdateResourceDataBinding(String resourceDataHandlerKey)
        {
        }

        public virtual void UpdateResourceDataBinding()
        {
        }

        public virtual void UpdateResourceDataBinding(String resourceDataHandlerKey, Boolean useFallback)
        {
        }

        #endregion

        #region events
        public event EventHandler<PropertyChangedEventArgs> PropertyChanged;

        /// <summary>
        /// Always passes this as the sender to handlers and ignores the sender argument. When there
        /// are no subscribers, nothing happens.
        /// </summary>
        public void FirePropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            using (Tracer.TraceMethod(sender, propertyChangedEventArgs))
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, propertyChangedEventArgs);
                }
            }
        }
        #endregion

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "deferredAction", Justification = "Action will be added another moment")]
        public virtual void AddDeferredAction(ItemExplorerEntryAction deferredAction)
        {
            using (Tracer.TraceMethod(deferredAction))
            {
                switch (deferredAction)
                {
                    // None leaves the pending result unchanged.
                    case ItemExplorerEntryAction.None:
                        return;
                    // Created replaces whatever was pending.
                    case ItemExplorerEntryAction.Created:
                        deferredActionResult = ItemExplorerEntryAction.Created;
                        return;
                    case ItemExplorerEntryAction.Updated:
                        // An update to an entry with nothing pending, or with a removal pending,
                        // is recorded as Created.
                        if (deferredActionResult == ItemExplorerEntryAction.Removed || deferredActionResult == ItemExplorerEntryAction.None)
                        {
                            deferredActionResult = ItemExplorerEntryAction.Created;
                            return;
                        }

                        deferredActionResult = ItemExplorerEntryAction.Updated;
                        break;
                    case ItemExplorerEntryAction.Removed:

                        // Removing an entry that was only created cancels it out to None. Any
                        // other pending value is replaced by Removed.
                        if (deferredActionResult == ItemExplorerEntryAction.Created)
                        {
                            deferredActionResult = ItemExplorerEntryAction.None;
                        }
                        else
                        {
                            deferredActionResult = ItemExplorerEntryAction.Removed;
                        }
                        break;
                }
            }
        }
    }
}
