/*
 * Shows two groups of reset and status controls, one for copied documents and one for copied or
 * created links, and binds each control to a settings entry. OnLoad gets the status list from the
 * IDmsDataManger service and gives it to each combo box through its own BindingSource. It then calls
 * SetBindings, which reads every setting and binds it. Each entry is keyed by a group prefix plus
 * the control's Tag. ClearBindings removes every binding that SetBindings adds.
 */
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.PresentationModel.SmartParts;

using System;
using System.Windows.Forms;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    [SmartPart("PeldeRel.Configuration.Presentation.DokumenteKopierenView")]
    public partial class DokumenteKopierenView : SettingsViewBase
    {
        /// <summary>
        /// Source for the copy status combo box; it is filled once in OnLoad.
        /// </summary>
        readonly BindingSource source = new BindingSource();
        protected override void SetBindings()
        {
            // Group prefix; the full key is prefix, a dot, then the control's Tag, e.g. "TORDEREL
            // A_Kopieren.PE_RESET".
            string section = "TORDEREL A_Kopieren";

            // Each setting is read through the controller before DmsSettingsCollection is indexed
            // with the same prefix and Tag in the binding lines below.
            this.Controller.ReadSetting(section, chkPeInformationReset.Tag.ToString(), 0);
            this.Controller.ReadSetting(section, chkPaInformationReset.Tag.ToString(), 0);
            this.Controller.ReadSetting(section, chkPeriodReset.Tag.ToString(), 0);
            this.Controller.ReadSetting(section, chkReminderReset.Tag.ToString(), 0);
            this.Controller.ReadSetting(section, chkCreaterReset.Tag.ToString(), 0);
            this.Controller.ReadSetting(section, cmbDocState.Tag.ToString(), 0);
            

            // With OnPropertyChanged, the setting's Value is written as soon as the box is ticked,
            // not when the control is validated.
            this.chkPeInformationReset.DataBindings.Add("Checked", this.Controller.DmsSettingsCollection[section + "." + this.chkPeInformationReset.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
            this.chkPaInformationReset.DataBindings.Add("Checked", this.Controller.DmsSettingsCollection[section + "." + this.chkPaInformationReset.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
            this.chkPeriodReset.DataBindings.Add("Checked", this.Controller.DmsSettingsCollection[section + "." + this.chkPeriodReset.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
            this.chkReminderReset.DataBindings.Add("Checked", this.Controller.DmsSettingsCollection[section + "." + this.chkReminderReset.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
            this.chkCreaterReset.DataBindings.Add("Checked", this.Controller.DmsSettingsCollection[section + "." + this.chkCreaterReset.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
            // The combo box binds SelectedValue rather than Checked, so the stored Value is a
            // status text from the combo box's list.
            this.cmbDocState.DataBindings.Add("SelectedValue", this.Controller.DmsSettingsCollection[section + "." + this.cmbDocState.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
            
            // The link controls carry the same Tags as the copy controls, so only this prefix
            // keeps their entries apart, e.g. "TORDEREL A_KopierenLink.PE_RESET".
            section = "TORDEREL A_KopierenLink";

            this.Controller.ReadSetting(section, chkPeInformationResetLink.Tag.ToString(), 0);
            this.Controller.ReadSetting(section, chkPaInformationResetLink.Tag.ToString(), 0);
            this.Controller.ReadSetting(section, chkPeriodResetLink.Tag.ToString(), 0);
            this.Controller.ReadSetting(section, chkReminderResetLink.Tag.ToString(), 0);
            this.Controller.ReadSetting(section, chkCreaterResetLink.Tag.ToString(), 0);
            this.Controller.ReadSetting(section, cmbDocStateLink.Tag.ToString(), 0);

            this.chkPeInformationResetLink.DataBindings.Add("Checked", this.Controller.DmsSettingsCollection[section + "." + this.chkPeInformationResetLink.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
            this.chkPaInformationResetLink.DataBindings.Add("Checked", this.Controller.DmsSettingsCollection[section + "." + this.chkPaInformationResetLink.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
            this.chkPeriodResetLink.DataBindings.Add("Checked", this.Controller.DmsSettingsCollection[section + "." + this.chkPeriodResetLink.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
            this.chkReminderResetLink.DataBindings.Add("Checked", this.Controller.DmsSettingsCollection[section + "." + this.chkReminderResetLink.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
            this.chkCreaterResetLink.DataBindings.Add("Checked", this.Controller.DmsSettingsCollection[section + "." + this.chkCreaterResetLink.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
            this.cmbDocStateLink.DataBindings.Add("SelectedValue", this.Controller.DmsSettingsCollection[section + "." + this.cmbDocStateLink.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Windows Forms throws when a second binding targets the same control property, so these
        /// bindings must be cleared before SetBindings adds them again.
        /// </summary>
        protected override void ClearBindings()
        {
            this.chkPeInformationReset.DataBindings.Clear();
            this.chkPaInformationReset.DataBindings.Clear();
            this.chkPeriodReset.DataBindings.Clear();
            this.chkReminderReset.DataBindings.Clear();
            this.chkCreaterReset.DataBindings.Clear();
            this.cmbDocState.DataBindings.Clear();

            this.chkPeInformationResetLink.DataBindings.Clear();
            this.chkPaInformationResetLink.DataBindings.Clear();
            this.chkPeriodResetLink.DataBindings.Clear();
            this.chkReminderResetLink.DataBindings.Clear();
            this.chkCreaterResetLink.DataBindings.Clear();
            this.cmbDocStateLink.DataBindings.Clear();
        }

        

        public DokumenteKopierenView()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // If the service is not found, no data source is set and SetBindings is not called, so
            // the controls stay unbound.
            var docMgr = Controller.WorkItem.Services.Get<IDmsDataManger>();
            if (docMgr != null)
            {
                source.DataSource = docMgr.GetDokuStatusDataForCombo();
                cmbDocState.DataSource = source;
                // ValueMember and DisplayMember are both "Value", so the text the user sees is the
                // text that is stored in the setting.
                cmbDocState.ValueMember = "Value";
                cmbDocState.DisplayMember = "Value";

                cmbDocStateLink.DataSource = new BindingSource(source.DataSource, null);
                cmbDocStateLink.ValueMember = "Value";
                cmbDocStateLink.DisplayMember = "Value";
                // Bindings are added only after both combo boxes have their list, so a stored
                // status can be matched to an item in the list.
                SetBindings();
            }
        }
    }
}
