/*
 * The global settings page of the document tray: two check boxes bound to the settings
 * presentation that the page's work item keeps in its State
 * (Torderel.PeldeRel.Workflow.GlobalSettingsState), bound again whenever the work item puts a new
 * one there.
 */
using System.Windows.Forms;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.StateModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    /// <summary>
    /// The two check boxes sit at fixed positions, and their bindings write to the presentation as
    /// well as read from it.
    /// </summary>
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.GlobalSettingsView")]
    public class GlobalSettingsView : UserControl
    {
        private const string PresentationKey = "Torderel.PeldeRel.Workflow.GlobalSettingsState";
        /// <summary>
        /// The boxes are 30 pixels apart (Top 10 and Top 40), with the same left edge.
        /// </summary>
        private readonly CheckBox useLegacyBetreff = new CheckBox { Name = "UseLegacyBetreff", Text = "Betreff wie bisher bilden", AutoSize = true, Top = 10, Left = 10 };
        private readonly CheckBox enableEditBetreff = new CheckBox { Name = "EnableEditBetreff", Text = "Betreff änderbar", AutoSize = true, Top = 40, Left = 10 };

        public GlobalSettingsView([ServiceDependency] UIWorkItem workItem)
        {
            Name = "GlobalSettingsView";
            Controls.Add(useLegacyBetreff);
            Controls.Add(enableEditBetreff);
            // Binds whatever the State holds at construction; if that is null, the boxes stay
            // unbound until the state changes.
            Bind(workItem.State[PresentationKey]);
        }

        [StateChanged(PresentationKey)]
        public void OnPresentationChanged(object sender, StateChangedEventArgs e)
        {
            Bind(e.NewValue);
        }

        private void Bind(object presentation)
        {
            // Existing bindings are cleared first, because WinForms throws when a second binding
            // is added to a property that is already bound.
            useLegacyBetreff.DataBindings.Clear();
            enableEditBetreff.DataBindings.Clear();
            if (presentation == null)
                return;
            // OnPropertyChanged writes a tick to the presentation at once, instead of waiting
            // until the box is validated.
            useLegacyBetreff.DataBindings.Add("Checked", presentation, "UseLegacyBetreff", false, DataSourceUpdateMode.OnPropertyChanged);
            enableEditBetreff.DataBindings.Add("Checked", presentation, "EnableEditBetreff", false, DataSourceUpdateMode.OnPropertyChanged);
        }
    }
}
