/*
 * Supplies a light IPresentation for services and objects that have no presentation of their own,
 * carrying a text, a hint, two images and a visibility flag. Each property setter stores its value
 * and then raises PropertyChanged with the property's name, so bound controls refresh. The binding
 * and resource members do no work: lookups give null and the Update calls return at once. Key is
 * always empty, so instances cannot be told apart by key.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using Torderel.Framework.PresentationModel;

namespace PeldeRel.Configuration.Interface
{
    /// <summary>
    /// Represents a presentation model for existing or generic services and business objects.
    /// </summary>
    public sealed class GenericPresentation : IPresentation
    {
        private string hint;
        private Image image;
        private Image imageLarge;
        private string text;
        /// <summary>
        /// Starts true, so a new presentation is shown until Visible is set to false.
        /// </summary>
        private bool visible = true;

        #region GenericPresentation Members
        
        #region ICloneable Members

        /// <summary>
        /// Generates a copy.
        /// </summary>
        /// <returns>
        /// The cloned object.
        /// </returns>
        public object Clone()
        {
            // Copies Hint, Image, Text and Visible through their setters. The Image reference is
            // shared rather than copied, and LargeImage and ResourceDataHandlerRef stay unset on
            // the clone. The setters raise PropertyChanged on the clone, but no handler can be
            // attached yet, so nothing observes it.
            var clone = new GenericPresentation
            {
                Hint = this.Hint,
                Image = this.Image,
                Text = this.Text,
                Visible = this.Visible
            };

            return clone;
        }

        #endregion

        #region IPresentation Members

        /// <summary>
        /// Gets the Key.
        /// </summary>
        [Browsable(false)]
        public string Key => string.Empty;

        #region Presentation Services
        /// <summary>
        /// Gives null instead of a binding, as do the other binding services below, so callers must
        /// check the result for null before using it.
        /// </summary>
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
                hint = value;
                // Raised on every assignment, even when the new value equals the old one.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Hint"));
            }
        }

        /// <summary>
        /// Gets or sets an image displaying the presented object.
        /// </summary>
        [Browsable(false)]
        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Image"));
            }
        }

        /// <summary>
        /// Gets or sets an large image displaying the presented object.
        /// </summary>
        [Browsable(false)]
        public Image LargeImage
        {
            get { return imageLarge; }
            set
            {
                imageLarge = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("LargeImage"));
            }
        }

        /// <summary>
        /// Gets the manger between presentation and model.
        /// </summary>
        [Browsable(false)]
        public IPresentationManager Manager => null;

        /// <summary>
        /// Null rather than an empty collection, so enumerating it throws a NullReferenceException.
        /// </summary>
        [Browsable(false)]
        public ReadOnlyCollection<IPresentationBinding> PresentationBindings => null;

        /// <summary>
        /// Gets the name of the default resource data handler.
        /// </summary>
        [Browsable(false)]
        public string ResourceDataHandlerRef { get; set; }

        /// <summary>
        /// Gets or sets a label presenting the object.
        /// </summary>
        [Browsable(true)]
        [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Text")]
        public string Text
        {
            // Follows the same store-then-notify order as Hint. The event name must match the
            // property name for a binding to pick up the change.
            get => text;
            set
            {
                text = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Text"));
            }
        }

        /// <summary>
        /// Gets or sets a value determining whether the presented object is visible to the user or not.
        /// </summary>
        [Browsable(false)]
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Visible"));
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Has no subscribers until a view attaches one. The null-conditional invoke in each setter
        /// lets assignments work without them.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> PropertyChanged;
        #endregion

        #region Resources
        /// <summary>
        /// Returns without doing anything, so text is never reloaded from resources here; Text and
        /// Hint hold only what was assigned.
        /// </summary>
        public void Update()
        {
        }

        public void UpdateResourceDataBinding()
        {
        }

        public void Update(string resourceDataHandlerKey)
        {
        }

        public void Update(string resourceDataHandlerKey, bool useFallback)
        {
        }

        public void UpdateResourceDataBinding(string resourceDataHandlerKey)
        {
        }

        public void UpdateResourceDataBinding(string resourceDataHandlerKey, bool useFallback)
        {
            throw new NotImplementedException();
        }
        #endregion

        #endregion

        #region Model Services
        public void RemovePresentationBinding(string key)
        {
            throw new NotImplementedException();
        }

        public void RemovePresentationBinding(IPresentationBinding presentationBindingToRemove)
        {
            throw new NotImplementedException();
        }
        #endregion                       
        #endregion
    }
}
