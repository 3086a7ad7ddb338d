/*
 * Wraps the enterprise-wide global settings for data binding. The two Betreff flags read and write
 * through one settings object, which is loaded on first access and then cached. Save writes that
 * same object back, with any edits made through the setters.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
	using System.ComponentModel;

	using global::PeldeRel.Dokumentekorb.Common;
	using Torderel.Framework.ServiceModel;
	using Torderel.Framework.SettingsModel;

	/// <summary>
	/// Wrapper für die Globalen Settings.
	/// </summary>
	public sealed class GlobalSettingsPresentation : INotifyPropertyChanged, IGlobalSettingsPresentation
	{
		/// <summary>
		/// Used to read the settings on first access and to write them back in Save.
		/// </summary>
		private readonly ISettingsManager settingsManager;

		private GlobalSettings settings;

		/// <summary>
		/// Gets die Globalen Settings.
		/// </summary>
		/// <value>
		/// The settings.
		/// </value>
		internal GlobalSettings Settings
		{
			get
			{
				// Only the first access reads from the settings manager, so later changes in the
				// store are not seen by this instance. CreateNew covers the case that nothing is
				// stored yet.
				return this.settings ?? (this.settings = this.settingsManager.ReadSettings<GlobalSettings>(
					"PeldeRel.Dokumentekorb.SettingsContext.Enterprise", "PeldeRel.Settings.GlobalSettings",
					false, NotPresentBehavior.CreateNew));
			}
		}

		#region Konstruktor

		/// <summary>
		/// Initializes a new instance of the <see cref="GlobalSettingsPresentation" /> class.
		/// </summary>
		/// <param name="settingsManager">The settings manager.</param>
		public GlobalSettingsPresentation([ServiceDependency] ISettingsManager settingsManager)
		{
			this.settingsManager = settingsManager;
		}

		#endregion

		/// <summary>
		/// Gets or sets a value indicating whether [use legacy betreff].
		/// </summary>
		/// <value><c>true</c> if [use legacy betreff]; otherwise, <c>false</c>.</value>
		public bool UseLegacyBetreff
		{
			get
			{
				return this.Settings.UseLegacyBetreff;
			}

			set
			{
				// Equal values return early, so only a real change raises PropertyChanged; for
				// example, setting true on a flag that is already true raises nothing.
				if (this.Settings.UseLegacyBetreff == value)
				{
					return;
				}

				this.Settings.UseLegacyBetreff = value;
				this.FirePropertyChanged("UseLegacyBetreff");
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether [enable edit betreff].
		/// </summary>
		/// <value><c>true</c> if [enable edit betreff]; otherwise, <c>false</c>.</value>
		public bool EnableEditBetreff
		{
			get
			{
				return this.Settings.EnableEditBetreff;
			}

			set
			{
				if (this.Settings.EnableEditBetreff == value)
				{
					return;
				}

				this.Settings.EnableEditBetreff = value;
				this.FirePropertyChanged("EnableEditBetreff");
			}
		}

		/// <summary>
		/// Saves this instance.
		/// </summary>
		public void Save()
		{
			// IsDirty is set even when no flag changed. The object is written under the same
			// context and key it was read from.
			if (this.Settings != null)
			{
				this.Settings.IsDirty = true;
				this.settingsManager.WriteSettings("PeldeRel.Dokumentekorb.SettingsContext.Enterprise", this.Settings, "PeldeRel.Settings.GlobalSettings");
			}
		}

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		private void FirePropertyChanged(string property)
		{
		    // The null-conditional call reads the handler only once, so an unsubscribe between the
		    // check and the call cannot throw.
		    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
		}
	}
}
