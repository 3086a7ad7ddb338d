/*
 * Shows one checkbox for the program-change hint dialog and binds it to a stored setting. The
 * setting's key is built from a section string plus the checkbox's Tag. On load it reads the
 * setting through the controller and replaces an empty value with true. It then binds Checked to
 * the setting's Value, so each click writes back at once.
 */
using System;
using System.Windows.Forms;

using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Controls;

namespace PeldeRel.Configuration.Presentation {
	/// <summary>
    /// Contains the layout for the settings of the program change note.
    /// </summary>
    [SmartPart("PeldeRel.Configuration.Presentation.NoteProgramChangeView")]
    public partial class NoteProgramChangeView : SettingsViewBase
    {

		/// <summary>
		/// Ctor of view. Inits all components.
		/// </summary>
		public NoteProgramChangeView()
		{
			// Required for Windows Form Designer support.
			InitializeComponent();
		}
		
		/// <summary>
		/// Sets the bindings after loading.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			//
			// Bindings herstellen
			SetBindings();
		}
		
		/// <summary>
		/// Reads the setting and binds it to the check box.
		/// </summary>
		protected override void SetBindings()
		{
            string section = "TORDEREL Hinweis Programmwechsel";
            // The Tag serves as the setting key; the lookups below use the form section + "." +
            // Tag, so section "S" and Tag "NoteProgramChange" give "S.NoteProgramChange".
            this.Controller.ReadSetting(section, this.chkNoteProgramChange.Tag.ToString(), 0);
           
            //Prüfung, ob die Einstellungen eventuell NULL sind
            this.CheckIfIsNull(this.Controller.DmsSettingsCollection[section + "." + this.chkNoteProgramChange.Tag].Value, section, this.chkNoteProgramChange.Tag.ToString());

			// OnPropertyChanged pushes each toggle into the setting immediately, not on
			// validation.
			this.chkNoteProgramChange.DataBindings.Add("Checked", this.Controller.DmsSettingsCollection[section + "." + this.chkNoteProgramChange.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
		}

		/// <summary>
		/// Removes the bindings of the check box.
		/// </summary>
		protected override void ClearBindings()
		{
            this.chkNoteProgramChange.DataBindings.Clear();
		}
		/// <summary>
		/// Prüfung, ob die Einstellung eventuell NULL ist
		/// </summary>
		/// <param name="value"></param>
        private void CheckIfIsNull(string value, string section, string tag)
        {
            // A null or empty stored value becomes bool.TrueString, so the checkbox then starts
            // checked.
            if (string.IsNullOrEmpty(value))
            {
                this.Controller.DmsSettingsCollection[section + "." + tag].Value = bool.TrueString;
            }
        }
    }
}
