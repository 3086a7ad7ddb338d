/*
 * The settings page of the mask configuration ("Ablagemaske"): the controls of the configuration
 * chosen in the settings dialog, with whether each is shown, must be filled and is carried over,
 * and its place, bound to the presentation that the page's work item keeps in its State
 * (Torderel.PeldeRel.Workflow.MaskConfigurationState), bound again whenever a new one is put there
 * or the configuration is chosen.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Torderel.Framework.MicroParts.SettingsDialog;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.MaskConfigurationView")]
    public class MaskConfigurationView : UserControl, ISettingsDialogSmartPart
    {
        private const string PresentationKey = "Torderel.PeldeRel.Workflow.MaskConfigurationState";
        private readonly Label caption = new Label { Name = "Configuration", Dock = DockStyle.Top, Height = 24 };
        private readonly DataGridView controls = new DataGridView
        {
            Name = "ControlConfiguration",
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false,
            AutoGenerateColumns = false
        };

        public MaskConfigurationView([ServiceDependency] WorkItem workItem)
        {
            Name = "MaskConfigurationView";
            controls.Columns.Add(new DataGridViewTextBoxColumn { Name = "Name", DataPropertyName = "Name", HeaderText = "Feld", ReadOnly = true, Width = 200 });
            controls.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Visible", DataPropertyName = "Visible", HeaderText = "Sichtbar" });
            controls.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Mandatory", DataPropertyName = "Mandatory", HeaderText = "Pflichtfeld" });
            controls.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Sticky", DataPropertyName = "Sticky", HeaderText = "Schleppen" });
            controls.Columns.Add(new DataGridViewTextBoxColumn { Name = "Position", DataPropertyName = "Position", HeaderText = "Position" });
            Controls.Add(controls);
            Controls.Add(caption);
            Bind(workItem.State[PresentationKey]);
        }

        [StateChanged(PresentationKey)]
        public void OnPresentationChanged(object sender, StateChangedEventArgs e)
        {
            Bind(e.NewValue);
        }

        private void Bind(object presentation)
        {
            controls.DataSource = null;
            caption.Text = string.Empty;
            if (presentation == null)
                return;
            object configuration = TypeDescriptor.GetProperties(presentation)["SelectedConfiguration"].GetValue(presentation);
            if (configuration != null)
                caption.Text = (string)TypeDescriptor.GetProperties(configuration)["Name"].GetValue(configuration);
            controls.DataSource = TypeDescriptor.GetProperties(presentation)["ControlConfiguration"].GetValue(presentation);
        }
    }
}
