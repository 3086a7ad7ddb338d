/*
 * A Windows Forms user control that serves as the base for settings screens hosted as smart parts.
 * The builder supplies a new controller through the CreateNew property and then calls OnBuiltUp
 * with the part's key. At load time, outside the designer, the presentation provider is tied to
 * the controller's work item, so the controller must be set before the control loads. Derived
 * screens override SetBindings and ClearBindings to attach their controls. Tearing down disposes
 * the control together with its component container.
 */
using Torderel.Framework.Collections;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Windows.Controls.ExtenderProviders;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PeldeRel.Configuration.Presentation
{
	/// <summary>
	/// Setting view for DMS client configuration
	/// </summary>
    public class SettingsViewBase : UserControl, ISmartPart, IWindow, IKeyedObject, IBuilderAware
    {
        private SettingsControllerBase controller;
        private IContainer components;
        private PresentationProvider presentationProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsViewBase" /> class.
        /// </summary>
        public SettingsViewBase()
        {
            this.InitializeComponent();
        }

		#region Presentation related stuff
		[CreateNew]
        public SettingsControllerBase Controller
        {
            get
            {
                return this.controller;
            }
            set
            {
                this.controller = value;

                if (value != null)
                {
                    // The view subscribes to the controller so that later property changes reach
                    // the handler.
                    Controller.PropertyChanged += Controller_OnPropertyChanged;
                    // The handler runs once right after assignment with "States.SettingsChanged",
                    // so the view takes the same path it would take on a real change notification.
                    this.Controller_OnPropertyChanged(this, new PropertyChangedEventArgs("States.SettingsChanged"));
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // In the designer no controller is built, so skipping this step avoids reading
            // WorkItem from a null controller.
            if (!DesignMode)
            {
                this.presentationProvider.OwnerWorkItem = this.Controller.WorkItem;
            }
        }

        void Controller_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "States.SettingsChanged":
                    break;
                default:
                    break;
            }
        }

		/// <summary>
		/// Sets the bindings.
		/// </summary>
		protected virtual void SetBindings() { }

		/// <summary>
		/// Clears the bindings.
		/// </summary>
		protected virtual void ClearBindings() { }

		[ServiceDependency]
        public ISmartPartManager SmartPartManager { get; set; }

        public bool IsAdapter
        {
            // The control is its own platform object, not a wrapper, so IsAdapter is false and
            // PlatformObject returns this.
            get { return false; }
        }

        public object PlatformObject
        {
            get { return this; }
        }

        public string Key { get; set; }

        public void OnBuiltUp(string id)
        {
            // The builder's id becomes the key under which this part is known.
            this.Key = id;
        }

        public void OnTearingDown()
        {
            // Disposing here also disposes the components container, including the presentation
            // provider, through Dispose(bool).
            this.Dispose();
        }
		#endregion Presentation related stuff

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and EndInit bracket the property setup, so the presentation provider completes
        /// its initialization only after the control's properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.presentationProvider = new PresentationProvider(this.components);
            ((ISupportInitialize)this.presentationProvider).BeginInit();
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(243, 242, 239);
            this.Name = "SettingsViewBase";
            ((ISupportInitialize)this.presentationProvider).EndInit();
            this.ResumeLayout(false);
        }
    }
}
