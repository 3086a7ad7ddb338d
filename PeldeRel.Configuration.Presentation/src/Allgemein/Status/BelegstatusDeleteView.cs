/*
 * Shows a modal dialog for deleting a document status and lets the user pick the status its
 * documents move to. On load it binds the OK and cancel buttons to the save and close actions and
 * fills the combo box with every status except the one being deleted. It also puts the number of
 * affected documents and the status name into the notice text. Choosing a status writes it into
 * the work-item state key the controller listens to, which enables OK.
 */
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel.Help;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace PeldeRel.Configuration.Presentation.Allgemein.Status
{
    [SmartPart("PeldeRel.Configuration.Presentation.BelegstatusDeleteView")]
    public partial class BelegstatusDeleteView : UserControl, ISmartPartInfoProvider
    {
        #region Felder

        /// <summary>
        /// Serves as the combo box's data source and as the source of its SelectedValue binding, so
        /// both refer to the same list and the same current item.
        /// </summary>
        private readonly BindingSource bindingSource = new BindingSource();

        #endregion

        #region Konstruktor

        public BelegstatusDeleteView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Methoden

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.cmbStatus.BackColor = System.Drawing.Color.FromArgb(251, 250, 208);
            // If an action is not registered, its button is left without an action binding.
            IActionSource action = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.BelegstatusDeleteEntrySaveAction");
            if (action != null)
            {
                action.AddNewActionTargetBinding(this.btnOk, "Click");
            }
            action = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.BelegstatusDeleteEntryCloseAction");
            if (action != null)
            {
                action.AddNewActionTargetBinding(this.btnAbbrechen, "Click");
            }
            IDmsDataManger dmsDataManager = this.Controller.WorkItem.Services.Get<IDmsDataManger>();
            if (dmsDataManager != null)
            {
                var statusList = dmsDataManager.GetBelegstatusData(false);
                // The null entry at index 0 gives the combo box an empty first row.
                statusList.Insert(0, null);
                // Drops the status being deleted, matched by StatusBez, so it cannot be chosen as
                // its own replacement. The break leaves the loop right after the removal, before
                // the enumerator is advanced over the changed list.
                foreach (var status in statusList)
                {
                    if (status != null && status.StatusBez == this.Controller.Belegstatus.StatusBez)
                    {
                        statusList.Remove(status);
                        break;
                    }
                }

                this.bindingSource.DataSource = statusList;
                this.cmbStatus.DataSource = this.bindingSource;
                this.cmbStatus.DisplayMember = "StatusBez";
                this.cmbStatus.ValueMember = "StatusBez";
                this.Controller.WorkItem.Services.Get<IGridPresentation>().FormatGridCombo(this.cmbStatus);
            }
            this.SetDataBindings();
            // Clears the selection after binding so no replacement is preselected; OK stays
            // disabled, as set in the designer, until a status is picked.
            this.cmbStatus.SelectedItem = null;
            if (this.Controller.Belegstatus != null)
            {
                var list = this.Controller.WorkItem.Services.Get<IDmsDataManger>().ExistDocumentsWithBelegStatus(this.Controller.Belegstatus);
                // The resource text holds {0} for the document count and {1} for the status name.
                // With 3 documents, {0} becomes 3 and the plural wording stays; with exactly 1,
                // the three phrases are switched to singular. {1} is replaced last so that a
                // status name containing one of those phrases is not rewritten.
                this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("{0}",
                    list.Count.ToString());
                if (list.Count == 1)
                {
                    this.lblHinweisOben.Text =
                        this.lblHinweisOben.Text.Replace("Belege, die", "Beleg, der");
                    this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("verwenden", "verwendet");
                    this.lblHinweisOben.Text =
                        this.lblHinweisOben.Text.Replace("den betroffenen Belegen", "dem betroffenen Beleg");
                }
                this.lblHinweisOben.Text =
                    this.lblHinweisOben.Text.Replace("{1}", this.Controller.Belegstatus.StatusBez);
            }
        }

        private void SetDataBindings()
        {
            // Lets the selected value follow the StatusBez of the binding source's current item
            // without ever writing it back to that item.
            this.cmbStatus.DataBindings.Add(new Binding("SelectedValue", this.bindingSource, "StatusBez", true, DataSourceUpdateMode.Never));
        }

        #endregion

        #region ISmartPartInfoProvider

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return this.infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        public event EventHandler RefreshSmartPartInfo;

        #endregion

        #region Methoden

        private void CmbStatusSelectedValueChanged(object sender, EventArgs e)
        {
            // Only a real status is passed on: the empty first entry yields null and changes
            // neither the state nor the button.
            IStatus status = this.cmbStatus.SelectedItem as IStatus;
            if (status != null)
            {
                // The controller's handler for this key stores the value in BelegstatusNew.
                this.Controller.WorkItem.State["PeldeRel.Configuration.BelegstatusDeleteDocsMoveTo"] = status;
                this.btnOk.Enabled = true;
            }
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            // If the help file is missing under the program directory, a message is shown instead;
            // a missing help manager or help link leads to no action.
            if (File.Exists(this.Controller.WorkItem.Services.Get<ISystemManager>().PeldeRelProgramDir + @"\KonfigTool\DMSKONFIG.chm"))
            {
                IHelpManager helpManager = this.Controller.WorkItem.Services.Get<IHelpManager>();
                if (helpManager != null)
                {
                    IHelpLink helpLink = helpManager.GetHelpLink("HelpLink.PeldeRel.Configuration.BelegstatusLoeschen");
                    if (helpLink != null)
                    {
                        HelpObjectInfo helpInfo = new HelpObjectInfo(this.Controller.WorkItem);
                        helpManager.HelpProvider.ExecuteHelpLink(helpInfo, helpLink);
                    }
                }
            }
            else
            {
                this.Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90030");
            }
        }

        protected virtual void OnRefreshSmartPartInfo()
        {
            this.RefreshSmartPartInfo?.Invoke(this, EventArgs.Empty);
        }

        private void FireRefreshSmartPartInfo()
        {
            EventHandler handler = this.RefreshSmartPartInfo;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
