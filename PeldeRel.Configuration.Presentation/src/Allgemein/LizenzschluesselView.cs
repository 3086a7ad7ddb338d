/*
 * Shows the serial number and the licence key as two settings in the "System" category, with each
 * control's Tag naming its setting. Loading reads both settings and then binds each control's Text
 * to its setting's Value, while ClearBindings removes those bindings.
 */
using System;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    [SmartPart("PeldeRel.Configuration.Presentation.LizenzschluesselView")]
    public partial class LizenzschluesselView : SettingsViewBase
    {
        public LizenzschluesselView()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetBindings();
        }

        protected override void SetBindings()
        {
            string category = "System";

            // Both settings are read before binding, since the bindings below look up their
            // entries by category plus Tag, for example "System.Key".
            Controller.ReadSetting(category, lblSerNr.Tag.ToString(), 0);
            Controller.ReadSetting(category, txtLizenz.Tag.ToString(), 0);

            lblSerNr.DataBindings.Add("Text", Controller.DmsSettingsCollection[category + "." + lblSerNr.Tag],"Value", false, DataSourceUpdateMode.OnPropertyChanged);
            // OnPropertyChanged writes every keystroke back into the setting's Value, not only
            // when the box is validated.
            txtLizenz.DataBindings.Add("Text", Controller.DmsSettingsCollection[category + "." + txtLizenz.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        protected override void ClearBindings()
        {
            // Clearing lets SetBindings run again without adding a second "Text" binding, which
            // Windows Forms rejects.
            lblSerNr.DataBindings.Clear();
            txtLizenz.DataBindings.Clear();
        }
    }
}
