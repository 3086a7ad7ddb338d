/*
 * Presents one entry of an item explorer tree with a name, text, hint, images, visibility and a
 * string key. Name, Text and Hint notify through FirePropertyChanged only when their value really
 * changes. The images, Visible and Key are plain properties that raise no event. Binding and
 * resource members are inert: lookups return null, PresentationBindings is always empty, and
 * Update and Remove calls return at once. Clone gives a copy with its own image and a fresh key.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using Torderel.Framework.PresentationModel;

namespace PeldeRel.Configuration.Interface
{
    /// <summary>
    /// Represents a small item to be displayed inside an ItemExplorer.
    /// </summary>
    public class ItemExplorerBasePresentation : IPresentation
    {
        /// <summary>
        /// Backing fields for the three properties that raise change events; they start null.
        /// </summary>
        private string text;
        private string name;
        private string hint;

        #region ItemExplorerBasePresentation Members

        #region ICloneable Members

        /// <summary>
        /// Generates a deep copy.
        /// </summary>
        /// <returns>
        /// The cloned object.
        /// </returns>
         public object Clone()
        {
            // Builds the copy through the setters, and each raises PropertyChanged on the new
            // object, which has no handlers yet.
            var clone = new ItemExplorerBasePresentation();

            // An empty hint is not copied, so cloning an item whose Hint is an empty string gives
            // a clone with a null Hint.
            if (!string.IsNullOrEmpty(this.Hint))
            {
                clone.Hint = this.Hint;
            }
            if (this.Image != null)
            {
                // Image.Clone makes a separate image, so disposing the original's image leaves the
                // clone's intact. ResourceDataHandlerRef is not copied at all.
                clone.Image = this.Image.Clone() as Image;
            }
            if (this.LargeImage != null)
            {
                clone.LargeImage = this.LargeImage.Clone() as Image;
            }
            clone.Name = this.Name;
            clone.Text = this.Text;
            clone.Visible = this.Visible;
            // A new GUID each time, so the clone never shares the original's key; cloning the same
            // item twice gives two different keys.
            clone.Key = Guid.NewGuid().ToString();

            return clone;
        }

        #endregion

        #region IPresentation Members

        #region Presentation Services
        public IPresentationBinding AddNewPresentationBinding(IPresentationAdapter presentationAdapter)
        {
            return null;
        }

        public IPresentationBinding AddNewPresentationBinding(object target, string targetPropertyName,
            string sourcePropertyName)
        {
            return null;
        }

        public IPresentationBinding GetPresentationBinding(string key)
        {
            return null;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a text describing the presented object in detail.
        /// </summary>
        [Browsable(true)]
        [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Hint")]
        public string Hint
        {
            get { return hint; }

            set
            {
                // Compares with string inequality, so assigning the same text again raises no
                // event, while a change from null to an empty string counts as a change.
                if (hint != value)
                {
                    hint = value;
                    FirePropertyChanged(this, new PropertyChangedEventArgs("Hint"));
                }
            }
        }

        /// <summary>
        /// Gets or sets an image displaying the presented object.
        /// </summary>
        [Browsable(false)]
        public Image Image { get; set; }

        /// <summary>
        /// Gets or sets a large image displaying the presented object.
        /// </summary>
        [Browsable(false)]
        public Image LargeImage { get; set; }

        /// <summary>
        /// Gets or sets a name describing the presented object.
        /// </summary>
        [Browsable(true)]
        [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Name")]
        public string Name
        {
            get { return name; }

            set
            {
                if (name != value)
                {
                    name = value;
                    FirePropertyChanged(this, new PropertyChangedEventArgs("Name"));
                }
            }
        }

        /// <summary>
        /// Gets the manger between presentation and model.
        /// </summary>
        [Browsable(false)]
        public IPresentationManager Manager => null;

        [Browsable(false)]
        public ReadOnlyCollection<IPresentationBinding> PresentationBindings
        {
            get
            {
                // Builds a new empty read-only list on every read. Callers can enumerate it
                // without a null check but cannot add to it, and each read returns a different
                // instance.
                return new ReadOnlyCollection<IPresentationBinding>(new List<IPresentationBinding>());
            }
        }

        /// <summary>
        /// Gets the name of the default resource data handler.
        /// </summary>
        [Browsable(false)]
        public string ResourceDataHandlerRef { get; set; }

        /// <summary>
        /// Gets or sets an text describing the presented object.
        /// </summary>
        [Browsable(true)]
        [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Text")]
        public string Text
        {
            get { return text; }

            set
            {
                if (text != value)
                {
                    text = value;
                    FirePropertyChanged(this, new PropertyChangedEventArgs("Text"));
                }
            }
        }

        #region Resources
        /// <summary>
        /// Does nothing; text stays as assigned and no resource handler is consulted.
        /// </summary>
        public void Update(string resourceDataHandlerKey, bool useFallback)
        {
            // empty
        }

        public void Update(string resourceDataHandlerKey)
        {
            // empty
        }

        public void Update()
        {
            // empty
        }

        public void UpdateResourceDataBinding(string resourceDataHandlerKey, bool useFallback)
        {
            // empty
        }

        public void UpdateResourceDataBinding(string resourceDataHandlerKey)
        {
            // empty
        }

        public void UpdateResourceDataBinding()
        {
            // empty
        }
        #endregion

        /// <summary>
        /// Gets or sets a value determining whether the presented object is visible to the user or not.
        /// </summary>
        [Browsable(false)]
        public bool Visible { get; set; }
        #endregion

        #region IKeyedObject Members

        /// <summary>
        /// Generates a unique identifier.
        /// </summary>
        [Browsable(false)]
        public string Key { get; set; }
        #endregion        

        #region Events
        public event EventHandler<PropertyChangedEventArgs> PropertyChanged;

        /// <summary>
        /// Ignores its sender argument and always raises the event with this instance as sender, so
        /// handlers see the presentation even when another sender is passed.
        /// </summary>
        public void FirePropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            PropertyChanged?.Invoke(this, propertyChangedEventArgs);
        }
        #endregion
        #endregion

        #region Model Services
        /// <summary>
        /// No bindings are kept, so removal has nothing to do.
        /// </summary>
        public void RemovePresentationBinding(string key)
        {
        }

        public void RemovePresentationBinding(IPresentationBinding presentationBindingToRemove)
        {
        }
        #endregion        

        #endregion
    }
}
