/*
 * The receipt overview of the booking mode: the view that the booking work item shows as
 * BelegUebersicht. Its toolbar books the receipt stack (a toggle of BelegstapelBuchen), links the
 * selected receipt with a booking, marks it as booked and opens the settings; below it the booking
 * work item shows the receipt list of the client (ShowList with this view as the workspace). The
 * command texts come from the plug-in's resource set.
 */
using System;
using System.Windows.Forms;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;

namespace PeldeRel.PlugIn.Dibu.Presentation
{
    [SmartPart("PeldeRel.Dibu.BelegUebersicht")]
    public class BelegUebersichtView : UserControl, IWorkspace
    {
        private readonly ToolStrip toolBar = new ToolStrip();
        private readonly Panel list = new Panel();
        private readonly IResourceDataManager resources;
        private ToolStripButton belegstapelBuchen;

        /// <summary>
        /// The list panel is added before the toolbar, so the toolbar sits later in the collection
        /// and is docked first along the top, and the list fills the space left below it. Reversing
        /// the two adds would let the list cover the toolbar.
        /// </summary>
        public BelegUebersichtView([ServiceDependency] IResourceDataManager resources)
        {
            this.resources = resources;
            Name = "BelegUebersichtView";
            list.Dock = DockStyle.Fill;
            Controls.Add(list);
            Controls.Add(toolBar);
        }

        /// <summary>
        /// With the Throw behavior the view cannot be built without this service, which is why
        /// OnLoad uses it without a null check.
        /// </summary>
        [Dependency(NotPresentBehavior = NotPresentBehavior.Throw)]
        public IDibuBuchenDms DibuBuchen { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The handler reads the current flag and writes its negation. The button's Checked
            // state follows only from the BelegstapelBuchenChanged event, not from the click.
            belegstapelBuchen = AddCommand(CommandKeys.BelegstapelBuchen, () => DibuBuchen.BelegstapelBuchen = !DibuBuchen.BelegstapelBuchen);
            AddCommand(CommandKeys.MitBuchungVerbinden, DibuBuchen.RaiseMitBuchungVerbindenClicked);
            AddCommand(CommandKeys.AlsGebuchtMarkieren, DibuBuchen.RaiseAlsGebuchtMarkierenClicked);
            AddCommand(CommandKeys.Einstellungen, DibuBuchen.ShowSettingsDialog);
            // This is subscribed after the button exists, so OnBelegstapelBuchenChanged always
            // finds belegstapelBuchen set.
            DibuBuchen.BelegstapelBuchenChanged += OnBelegstapelBuchenChanged;
            // Passing this view as the workspace makes the booking service place the receipt list
            // through the Show methods below.
            DibuBuchen.ShowList(this);
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing here keeps the service from raising events into a disposed view.
            if (disposing && DibuBuchen != null)
                DibuBuchen.BelegstapelBuchenChanged -= OnBelegstapelBuchenChanged;
            base.Dispose(disposing);
        }

        #region IWorkspace: the receipt list

        public void Show(object smartPart)
        {
            Show(smartPart, null);
        }

        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            Control control = ControlOf(smartPart);
            control.Dock = DockStyle.Fill;
            // The check lets Show be called again for a part that is already shown without adding
            // it twice.
            if (!list.Controls.Contains(control))
                list.Controls.Add(control);
            // BringToFront moves the control to index 0 of the panel's Controls, which is the slot
            // ActiveSmartPart reads.
            control.BringToFront();
        }

        public void Activate(object smartPart)
        {
            ControlOf(smartPart).BringToFront();
        }

        public void Close(object smartPart)
        {
            list.Controls.Remove(ControlOf(smartPart));
        }

        /// <summary>
        /// This is null when no part is shown.
        /// </summary>
        public object ActiveSmartPart => list.Controls.Count > 0 ? list.Controls[0] : null;

        #endregion

        private ToolStripButton AddCommand(string commandKey, Action command)
        {
            // Texts are looked up by suffixing the command key, so a key K reads K_Text for the
            // caption and K_Hint for the tooltip.
            var button = new ToolStripButton(resources.Get<string>(commandKey + "_Text", "PeldeRel.PlugIn.Dibu.Resources"), null, (sender, e) => command())
            {
                Name = commandKey,
                ToolTipText = resources.Get<string>(commandKey + "_Hint", "PeldeRel.PlugIn.Dibu.Resources")
            };
            toolBar.Items.Add(button);
            return button;
        }

        private void OnBelegstapelBuchenChanged(object sender, EventArgs e)
        {
            belegstapelBuchen.Checked = DibuBuchen.BelegstapelBuchen;
        }

        private static Control ControlOf(object smartPart)
        {
            // The platform object is used when the part wraps a Control. Otherwise the part itself
            // is cast, and that cast throws for anything that is not a Control.
            return (smartPart as ISmartPart)?.PlatformObject as Control ?? (Control)smartPart;
        }
    }
}
