/*
 * Loads and binds the case-folder settings page. On load it gets the ISaperionAccessController
 * from the work item's services. It fills the two target combo boxes with fixed
 * "Dokumente"/"Belege" entries and the four mask combo boxes with form lists from that service,
 * then calls SetBindings. SetBindings reads settings under a section name and binds each mask
 * combo box's SelectedValue to an entry of the controller's DmsSettingsCollection. ClearBindings
 * removes bindings from every settings control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework;
using Torderel.Framework.PresentationModel.SmartParts;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    [SmartPart("PeldeRel.Configuration.Presentation.VorgangsmappeView")]
    public partial class VorgangsmappeView : SettingsViewBase
    {
        public VorgangsmappeView()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The service may be absent; then no lists are filled, but SetBindings still runs, so
            // the bound combo boxes start with no items.
            var saperionAccessController = Controller.WorkItem.Services.Get<ISaperionAccessController>();
            if (saperionAccessController != null)
            {
                cmbArchive.DataSource = new List<string>() { "Dokumente", "Belege" };
                cmbProof.DataSource = new List<string>() { "Dokumente", "Belege" };

                IList<string> formsIArchiv = saperionAccessController.GetFormsIArchiv();
                IList<string> formsIBeleg = saperionAccessController.GetFormsIBeleg();

                var formsIArchiv2 = saperionAccessController.GetFormsIArchiv();
                var formsIBeleg2 = saperionAccessController.GetFormsIBeleg();

                // Data sources are set before SetBindings so that a bound SelectedValue can match
                // an existing item when the binding first pushes its value.
                cmbDocsIndexmask.DataSource = formsIArchiv;
                cmbProofIndexmask.DataSource = formsIBeleg;

                cmbDocsSearchmask.DataSource = formsIArchiv2;
                cmbProofSearchmask.DataSource = formsIBeleg2;
            }

            SetBindings();
        }

        protected override void SetBindings()
        {
            // Section name for the settings; each binding key is section, a dot and the control's
            // Tag. For example, "TORDEREL Vorgangsmappe.I_ARCHIV" plus "IndexMask" gives "TORDEREL
            // Vorgangsmappe.I_ARCHIV.IndexMask".
            string section = "TORDEREL Vorgangsmappe";
            Controller.ReadSetting(section, rbIndexmaskOpenSelect.Tag.ToString(), 0);
            Controller.ReadSetting(section, cmbArchive.Tag.ToString(), 0);
            Controller.ReadSetting(section, rbSearchmaskOpenSelect.Tag.ToString(), 0);
            Controller.ReadSetting(section, cmbProof.Tag.ToString(), 0);
            Controller.ReadSetting(section, chkShowOnRevisionIndexmask.Tag.ToString(), 0);
            Controller.ReadSetting(section, chkShowOnRevisionSearchmask.Tag.ToString(), 0);

            section = "TORDEREL Vorgangsmappe.I_ARCHIV";
            Controller.ReadSetting(section, cmbDocsIndexmask.Tag.ToString(), 0);
            Controller.ReadSetting(section, cmbProofIndexmask.Tag.ToString(), 0);
            // OnPropertyChanged writes the chosen form into the setting's Value as soon as the
            // selection changes, not only when the control is validated.
            cmbDocsIndexmask.DataBindings.Add("SelectedValue", Controller.DmsSettingsCollection[section + "." + cmbDocsIndexmask.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
            cmbProofIndexmask.DataBindings.Add("SelectedValue", Controller.DmsSettingsCollection[section + "." + cmbProofIndexmask.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);

            section = "TORDEREL Vorgangsmappe.I_BELEG";
            Controller.ReadSetting(section, cmbDocsSearchmask.Tag.ToString(), 0);
            Controller.ReadSetting(section, cmbProofSearchmask.Tag.ToString(), 0);
            cmbDocsSearchmask.DataBindings.Add("SelectedValue", Controller.DmsSettingsCollection[section + "." + cmbDocsSearchmask.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
            cmbProofSearchmask.DataBindings.Add("SelectedValue", Controller.DmsSettingsCollection[section + "." + cmbProofSearchmask.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Clears all ten settings controls, including those that SetBindings reads settings for
        /// but does not bind.
        /// </summary>
        protected override void ClearBindings()
        {
            rbIndexmaskOpenSelect.DataBindings.Clear();
            cmbArchive.DataBindings.Clear();
            rbSearchmaskOpenSelect.DataBindings.Clear();
            cmbProof.DataBindings.Clear();
            chkShowOnRevisionIndexmask.DataBindings.Clear();
            chkShowOnRevisionSearchmask.DataBindings.Clear();

            cmbDocsIndexmask.DataBindings.Clear();
            cmbProofIndexmask.DataBindings.Clear();
            cmbDocsSearchmask.DataBindings.Clear();
            cmbProofSearchmask.DataBindings.Clear();
        }

        private void RbSearchmaskOpenSelectCheckedChanged(object sender, EventArgs e)
        {
            // While the archive list is set to be shown on insert, the fixed insert target in
            // cmbProof is disabled; in any other state it is enabled.
            if (rbSearchmaskOpenSelect.Checked)
            {
                cmbProof.Enabled = false;
            }
            else
            {
                cmbProof.Enabled = true;
            }
        }
    }
}
