/*
 * Lets the user pick the profile a use case works with when several profiles apply: a dialog
 * lists the profiles by name; OK (or a double click) returns the selected one, Cancel returns
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using OpCodes = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes;

namespace Torderel.PeldeRel.OI.UseCases.Presentation.Services
{
    [DmsService(typeof(IOiProfileSelectionDialog))]
    public sealed class OiProfileSelectionDialog : IOiProfileSelectionDialog
    {
        public OiProfileBase SelectOiProfile(IEnumerable<OiProfileBase> oiProfiles)
        {
            var profiles = oiProfiles?.Where(profile => profile != null).ToList() ?? new List<OiProfileBase>();
            using (var scope = DmsRecorder.RecordScope(Reasons.Action, OpCodes.UseCasePresentationModule.SelectOiProfile, "count = " + profiles.Count, null, this))
            using (var form = new Form { Text = OiUiGlobals.Messages.OiTitle, Width = 420, Height = 320, StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false })
            {
                var list = new ListBox { Dock = DockStyle.Fill, DataSource = profiles, DisplayMember = nameof(OiProfileBase.Name) };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
                var cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                form.Controls.Add(list);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                list.DoubleClick += (sender, e) => form.DialogResult = DialogResult.OK;
                var result = form.ShowDialog() == DialogResult.OK ? list.SelectedItem as OiProfileBase : null;
                scope.SetScopeReturnValue(result?.Name ?? "<null>");
                return result;
            }
        }
    }
}
