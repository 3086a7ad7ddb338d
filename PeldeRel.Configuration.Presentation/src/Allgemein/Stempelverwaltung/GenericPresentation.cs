/*
 * Provides a standalone IPresentation that carries only text, hint, a normal and a large image,
 * and visibility. It raises PropertyChanged with the property's name on every assignment. It keeps
 * no bindings and has no manager: the binding factory and lookup methods return null, Manager and
 * PresentationBindings are null, the Update overloads do nothing, and Key is always empty. Clone
 * produces a separate instance with the same hint, image, text and visibility but no subscribers.
 * Consumers should read its properties and listen to PropertyChanged rather than rely on any
 * binding machinery.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel;

namespace PeldeRel.Configuration.Presentation.Allgemein.Stempelverwaltung
{
    /// <summary>
    ///   Applies a property wrapper to an <see cref="IPresentation" />; use this for objects that need be wrapped in the IPresentation interface but can not subclass Presentation.
    /// </summary>
    [SuppressMessage("Torderel.FxCop.AdditionalRules", "DF4115:TypeShouldBeShadowedByDecoratorWhenUsingIPresentation", Justification = "Generic Presentation Implementierung.")]
    public sealed class GenericPresentation : IPresentation, IKeyedObject, ICloneable
    {

        #region Member

        /// <summary>
        /// Visible defaults to true, so a new instance, and a clone of a visible one, start
        /// visible.
        /// </summary>
        private bool visible = true;
        /// <summary>
        /// The remaining fields start null until set through their properties, which also raise the
        /// change notification.
        /// </summary>
        private string hint;
        private Image image;
        private Image imageLarge;
        private string text;

        #endregion Member

        #region Implementation of ICloneable

        /// <summary>
        /// <see cref="ICloneable.Clone"/>
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Built through the property setters, so each assignment raises PropertyChanged on the
            // new instance, which has no subscribers yet. Images are shared by reference between
            // original and clone, not duplicated.
            return new GenericPresentation() { Hint = Hint, Image = Image, Text = Text, Visible = Visible };
        }

        #endregion Implementation of ICloneable

        #region Implementation of IPresentation

        /// <summary>
        /// <see cref="IPresentation.AddNewPresentationBinding(IPresentationAdapter)"/>
        /// </summary>
        /// <param name="presentationAdapter"></param>
        /// <returns></returns>
        public IPresentationBinding AddNewPresentationBinding(IPresentationAdapter presentationAdapter)
        {
            // No binding is created or stored; callers get null and must handle it.
            return null;
        }

        /// <summary>
        /// <see cref="IPresentation.AddNewPresentationBinding(object,string,string)"/>
        /// </summary>
        /// <param name="target"></param>
        /// <param name="targetPropertyName"></param>
        /// <param name="sourcePropertyName"></param>
        /// <returns></returns>
        public IPresentationBinding AddNewPresentationBinding(object target, string targetPropertyName, string sourcePropertyName)
        {
            // As with the adapter overload, nothing is bound and the result is always null.
            return null;
        }

        /// <summary>
        /// <see cref="IPresentation.GetPresentationBinding(string)"/>
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public IPresentationBinding GetPresentationBinding(string key)
        {
            // Lookups always return null because this class stores no bindings under any key.
            return null;
        }

        /// <summary>
        /// Gets or sets the hint.
        /// </summary>
        /// <value>The hint.</value>
        /// <remarks>
        /// <see cref="IPresentation.Hint"/>
        /// </remarks>
        public string Hint
        {
            get => hint;
            set
            {
                // The setter does not compare with the old value, so assigning the same hint again
                // still raises PropertyChanged.
                hint = value;
                FirePropertyChanged(nameof(Hint));
            }
        }

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        /// <value>The image.</value>
        /// <remarks>
        /// <see cref="IPresentation.Image"/>
        /// </remarks>
        public Image Image
        {
            get => image;
            set
            {
                // Like the other setters, this notifies on every assignment, including an
                // unchanged or null image.
                image = value;
                FirePropertyChanged(nameof(Image));
            }
        }

        /// <summary>
        /// Gets or sets the large image.
        /// </summary>
        /// <value>The image.</value>
        /// <remarks>
        /// <see cref="IPresentation.LargeImage"/>
        /// </remarks>
        public Image LargeImage
        {
            get => imageLarge;
            set
            {
                // Backed by the imageLarge field but notified under the public name "LargeImage",
                // which listeners must match.
                imageLarge = value;
                FirePropertyChanged(nameof(LargeImage));
            }
        }

        /// <summary>
        /// Gets the manager.
        /// </summary>
        /// <value>The manager.</value>
        /// <remarks>
        /// <see cref="IPresentation.Manager"/>
        /// </remarks>
        public IPresentationManager Manager => null;

        /// <summary>
        /// Gets the presentation bindings.
        /// </summary>
        /// <value>The presentation bindings.</value>
        /// <remarks>
        /// <see cref="IPresentation.PresentationBindings"/>
        /// </remarks>
        public ReadOnlyCollection<IPresentationBinding> PresentationBindings => null;

        /// <summary>
        /// Occurs when a property wrapper's value changes.
        /// </summary>
        /// <remarks>
        /// <see cref="IPresentation.PropertyChanged"/>
        /// </remarks>
        public event EventHandler<PropertyChangedEventArgs> PropertyChanged;

        /// <summary>
        /// <see cref="IPresentation.RemovePresentationBinding(String)"/>
        /// </summary>
        /// <param name="key"></param>
        public void RemovePresentationBinding(string key)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// <see cref="IPresentation.RemovePresentationBinding(IPresentationBinding)"/>
        /// </summary>
        /// <param name="presentationBindingToRemove"></param>
        public void RemovePresentationBinding(IPresentationBinding presentationBindingToRemove)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets or sets the resource data handler ref.
        /// </summary>
        /// <value>The resource data handler ref.</value>
        /// <remarks>
        /// <see cref="IPresentation.ResourceDataHandlerRef"/>
        /// </remarks>
        public string ResourceDataHandlerRef { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        /// <remarks>
        /// <see cref="IPresentation.Text"/>
        /// </remarks>
        public string Text
        {
            get => text;
            set
            {
                // Notifies with "Text" on every assignment, even when the text is unchanged.
                text = value;
                FirePropertyChanged(nameof(Text));
            }
        }

        /// <summary>
        /// Update presentation.
        /// </summary>
        /// <remarks>
        /// <see cref="IPresentation.Update()"/>
        /// </remarks>
        public void Update()
        {
        }

        /// <summary>
        /// Update presentation.
        /// </summary>
        /// <remarks>
        /// <see cref="IPresentation.UpdateResourceDataBinding()"/>
        /// </remarks>
        public void UpdateResourceDataBinding()
        {
        }

        /// <summary>
        /// Update presentation.
        /// </summary>
        /// <param name="resourceDataHandlerKey"></param>
        /// <remarks>
        /// <see cref="IPresentation.Update(string)"/>
        /// </remarks>
        public void Update(string resourceDataHandlerKey)
        {
        }

        /// <summary>
        /// Update presentation.
        /// </summary>
        /// <param name="resourceDataHandlerKey"></param>
        /// <param name="useFallback"></param>
        /// <remarks>
        /// <see cref="IPresentation.Update(string,bool)"/>
        /// </remarks>
        public void Update(string resourceDataHandlerKey, bool useFallback)
        {
        }

        /// <summary>
        /// Update presentation.
        /// </summary>
        /// <param name="resourceDataHandlerKey"></param>
        /// <remarks>
        /// <see cref="IPresentation.UpdateResourceDataBinding(string)"/>
        /// </remarks>
        public void UpdateResourceDataBinding(string resourceDataHandlerKey)
        {
        }

        /// <summary>
        /// Update presentation.
        /// </summary>
        /// <param name="resourceDataHandlerKey"></param>
        /// <param name="useFallback"></param>
        /// <remarks>
        /// <see cref="IPresentation.UpdateResourceDataBinding(string,bool)"/>
        /// </remarks>
        public void UpdateResourceDataBinding(string resourceDataHandlerKey, bool useFallback)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets or sets the boolean value indicating whether the control associated with the property wrapper is visible.
        /// </summary>
        /// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        /// <remarks>
        /// <see cref="IPresentation.Visible"/>
        /// </remarks>
        public bool Visible
        {
            get => visible;
            set
            {
                // Notifies with "Visible" on every assignment, so setting true on an already
                // visible instance still raises the event.
                visible = value;
                FirePropertyChanged(nameof(Visible));
            }
        }

        private void FirePropertyChanged(string propertyName)
        {
            // Does nothing when no handler is subscribed; the sender is always this instance and
            // the argument carries the name passed in.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Implementation of IPresentation

        #region Implementation of IKeyedObject

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>The key.</value>
        /// <remarks>
        /// <see cref="IKeyedObject.Key"/>
        /// </remarks>
        public string Key => string.Empty;

        #endregion Implementation of IKeyedObject
    }
}
