/*
 * Shows the dialog for entering a new status name and connects it to its controller. On load it
 * binds OK and Abbrechen to the save and close actions found through the controller's action host.
 * It then binds the text box to StatusBez of the controller's Dokumentstatus. OK is enabled only
 * while the text has a character other than a space, and Return in the text box runs the save
 * action while OK is enabled.
 */
using System;
using System.Windows.Forms;
using Torderel.Framework.ActionModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.StateModel;
using PeldeRel.Configuration.Interface.Business;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    [SmartPart("PeldeRel.Configuration.Presentation.DokumentstatusNewEntryView")]
    public partial class DokumentstatusNewEntryView : UserControl, ISmartPartInfoProvider
    {
        /// <summary>
        /// Points at the controller's Dokumentstatus from OnLoad on; the text box binding goes
        /// through it.
        /// </summary>
        private readonly BindingSource bindingSource = new BindingSource();

        public DokumentstatusNewEntryView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Das zugehoerige <see cref="DokumentstatusNewEntryController"/>.
        /// </summary>
        [CreateNew]
        public DokumentstatusNewEntryController Controller
        {
            get;
            set;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Controller and its ActionSourceHost must be available by load time; an action that
            // is not found leaves its button unbound.
            var actionSourceOk = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.DokumentstatusNewEntrySaveAction");
            if (actionSourceOk != null)
            {
                actionSourceOk.AddNewActionTargetBinding(btnOk, "Click");
            }

            var actionSourceKlose = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.DokumentstatusNewEntryCloseAction");
            if (actionSourceKlose != null)
            {
                actionSourceKlose.AddNewActionTargetBinding(btnAbbrechen, "Click");
            }

            bindingSource.DataSource = Controller.Dokumentstatus;
            SetDataBindings();
        }

        private void SetDataBindings()
        {
            // The designer already attaches this handler. Removing it first and adding it after
            // the binding leaves exactly one subscription, and the value the new binding writes
            // into the box does not run the enable check.
            this.txtDokumentstatus.TextChanged -= TxtDokumentstatusTextChanged;
            // OnPropertyChanged writes StatusBez on every keystroke, so the entry holds the typed
            // text when Return saves before focus leaves the box.
            this.txtDokumentstatus.DataBindings.Add("Text", bindingSource, "StatusBez", true, DataSourceUpdateMode.OnPropertyChanged);
            this.txtDokumentstatus.TextChanged += TxtDokumentstatusTextChanged;
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Returns window settings from infoProvider: a modal fixed dialog with Abbrechen as
            // its cancel button.
            return infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        public event EventHandler RefreshSmartPartInfo;

        private void TxtDokumentstatusTextChanged(object sender, EventArgs e)
        {
            // Only spaces are removed, so "   " disables OK while " A " enables it.
            if (!string.IsNullOrEmpty(this.txtDokumentstatus.Text.Replace(" ","")))
            {
                this.btnOk.Enabled = true;
            }
            else
            {
                this.btnOk.Enabled = false;
            }
        }

        private void TxtDokumentstatusKeyDown(object sender, KeyEventArgs e)
        {
            // The dialog window has no accept button, so Return is handled here; the save action
            // is looked up again on each press.
            if (e.KeyCode == Keys.Return && this.btnOk.Enabled)
            {
                var actionSourceOk = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.DokumentstatusNewEntrySaveAction");
                if (actionSourceOk != null)
                {
                    actionSourceOk.Execute();
                }
            }
        }

        // Event zum Weiterleiten der SmartPartInfo-RefreshEvents
        protected virtual void OnRefreshSmartPartInfo()
        {
            this.RefreshSmartPartInfo?.Invoke(this, EventArgs.Empty);
        }

        private void FireRefreshSmartPartInfo()
        {
            // Wenn der Event nicht null ist...
            if (RefreshSmartPartInfo != null)
            {
                // ...das Event feuern.
                this.RefreshSmartPartInfo(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
