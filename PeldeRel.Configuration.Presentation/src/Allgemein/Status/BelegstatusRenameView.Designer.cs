using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;

using BE = PeldeRel.Configuration.Interface;
using FWP = Torderel.Framework.PresentationModel;
using FWC = Torderel.Framework.Windows.Controls;
using FWF = Torderel.Framework.Windows.Forms;

namespace PeldeRel.Configuration.Presentation.Allgemein.Status
{
    /// <summary>
    /// Sicht Belegstatus umbenennen.
    /// </summary>
    [SmartPart("PeldeRel.Configuration.Presentation.BelegstatusRenameView")]
    public class BelegstatusRenameView : UserControl, FWP.SmartParts.ISmartPartInfoProvider
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDialog;
        private FWC.ExtendedTextBox txtBelegstatus;
        private FWC.ExtendedLabel lblName;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnAbbrechen;
        private FWC.HelpButton helpButton;
        private FWF.WindowSmartPartInfo windowSmartPartInfo;
        private FWP.SmartParts.SmartPartInfoProvider smartPartInfoProvider1;
        private FWP.SmartParts.SmartPartInfoProvider smartPartInfoProvider2;
        private FWP.SmartParts.SmartPartInfoProvider smartPartInfoProvider3;
        private FWC.ExtendedLabel lblHinweisOben;
        private FWP.SmartParts.SmartPartInfoProvider infoProvider;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="BelegstatusRenameView"/>-Klasse.
        /// </summary>
        public BelegstatusRenameView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Der mit dieser Sicht verbundene Kontroller.
        /// </summary>
        /// <value>Der Kontroller, der mit dieser Sicht verbunden ist.</value>
        [CreateNew]
        public BelegstatusRenameController Controller { get; set; }

        #region SystemMethoden

        #region OnLoad()

        /// <summary>
        /// Löst das Load-Ereignis aus. 
        /// </summary>
        /// <param name="e">EventArgs, der die Ereignisdaten enthält.</param>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            this.txtBelegstatus.SetProperty("BackColor", Color.FromArgb(251, 250, 208));

            IActionSource actionSourceSave = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.BelegstatusRenameEntrySaveAction");
            if (actionSourceSave != null)
            {
                actionSourceSave.AddNewActionTargetBinding(this.btnOk, "Click"); //$NON-NLS-1$
            }

            IActionSource actionSourceClose = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.BelegstatusRenameEntryCloseAction");
            if (actionSourceClose != null)
            {
                actionSourceClose.AddNewActionTargetBinding(this.btnAbbrechen, "Click"); //$NON-NLS-1$
            }

            this.bindingSource.DataSource = Controller.Belegstatus;
            SetDataBindings();

            if (Controller.Belegstatus != null)
            {
                this.oldDokuStatus = Controller.Belegstatus.StatusBez.Replace(" ", "");
                IList<string> belegVorhanden = Controller.WorkItem.Services.Get<BE.Services.IDmsDataManger>().ExistDocumentsWithBelegStatus(Controller.Belegstatus);
                this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("{0}", belegVorhanden.Count.ToString());
                this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("{1}", Controller.Belegstatus.StatusBez);
                if (belegVorhanden.Count == 1)
                {
                    this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("Belege", "Beleg");
                    this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("Belegn", "Beleg");
                    this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("wird den", "wird dem");
                    this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("die den", "der den");
                    this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("verwenden", "verwendet");
                }
                if (belegVorhanden.Count == 0)
                {
                    this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("Wenn Sie den Belegstatus umbenennen, wird den 0 betroffenen Belegen der neue Belegstatus zugewiesen (Dauer ca. 2 Sekunden pro Beleg).", "");
                    this.lblHinweisOben.Height = 23;
                    this.windowSmartPartInfo.Size = new Size(this.Width, this.Height - 30);
                    this.FireRefreshSmartPartInfo();
                }
            }
        }

        #endregion

        #region SetDataBindings()

        /// <summary>
        /// Methode zum setzen der Databindings.
        /// </summary>
        private void SetDataBindings()
        {
            this.txtBelegstatus.TextChanged -= this.TxtDokumentstatusTextChanged;
            this.txtBelegstatus.DataBindings.Add(new Binding("Text", this.bindingSource, "StatusBez", true, DataSourceUpdateMode.OnPropertyChanged));
            this.txtBelegstatus.TextChanged += this.TxtDokumentstatusTextChanged;
        }

        #endregion

        #region TxtDokumentstatusTextChanged()

        /// <summary>
        /// Methode zum testen auf änderung
        /// </summary>
        /// <param name="sender">Das Object das den Namen Changed-Ereignisses ausgelöst hat.</param>
        /// <param name="e">Der Namen Changed-Ereignisparameter.</param>
        private void TxtDokumentstatusTextChanged(object sender, EventArgs e)
        {
            if (this.txtBelegstatus.Text.Replace(" ", "").Equals(oldDokuStatus))
            {
                this.btnOk.Enabled = false;
            }
            else
            {
                this.btnOk.Enabled = true;
            }
        }

        #endregion

        #region GetSmartPartInfo

        /// <summary>
        /// Holt die Smartpart-Info des angegebenen Typs.
        /// </summary>
        /// <param name="smartPartInfoType">Der Typ der Smartpart-Info.</param>
        /// <returns>Die SmartpartInfo des angegebenen typs oder null falls nicht gefunden.</returns>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return this.infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        #endregion

        #region RefreshSmartPartInfo

        /// <summary>
        /// Löst das RefreshSmartPartInfo-Ereignis aus.
        /// </summary>
        public event EventHandler RefreshSmartPartInfo;

        #region FireRefreshSmartPartInfo

        /// <summary>
        /// Löst das RefreshSmartPartInfo-Ereignis aus
        /// </summary>
        private void FireRefreshSmartPartInfo()
        {
            var handler = this.RefreshSmartPartInfo;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion

        #endregion

        #region TxtBelegstatusKeyDown

        /// <summary>
        /// Ausgelöst, wenn eine Taste gedrückt ist
        /// </summary>
        /// <param name="sender">Das Objekt das  das KeyDown-Ereignisses ausgelöst hat.</param>
        /// <param name="e">Der KeyDown-Ereignisparameter.</param>
        private void TxtBelegstatusKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && this.btnOk.Enabled)
            {
                IActionSource actionSourceSave = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.BelegstatusRenameEntrySaveAction");
                if (actionSourceSave != null)
                {
                    actionSourceSave.Execute();
                }
            }
        }

        #endregion

        #region Event helpButton_Click

        /// <summary>
        /// Zeit die Hilfe zum Belegstatus an.
        /// </summary>
        /// <param name="sender">Das Objekt das  das Click-Ereignisses ausgelöst hat.</param>
        /// <param name="e">Der Click-Ereignisparameter.</param>
        private void helpButton_Click(object sender, System.EventArgs e)
        {
            if (System.IO.File.Exists(Controller.WorkItem.Services.Get<BE.Services.ISystemManager>().PeldeRelProgramDir + @"\KonfigTool\DMSKONFIG.chm")) //$NON-NLS-1$
            {
                FWP.Help.IHelpManager helpManager = Controller.WorkItem.Services.Get<FWP.Help.IHelpManager>();
                if (helpManager != null)
                {
                    FWP.Help.IHelpLink helpLink = helpManager.GetHelpLink("HelpLink.PeldeRel.Configuration.BelegstatusUmbenennen"); //$NON-NLS-1$
                    if (helpLink != null)
                    {
                        FWP.Help.HelpObjectInfo helpInfo = new Torderel.Framework.PresentationModel.Help.HelpObjectInfo(Controller.WorkItem);
                        helpManager.HelpProvider.ExecuteHelpLink(helpInfo, helpLink);
                    }
                }
            }
            else
            {
                Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90030");
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing"><c>true</c>, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls <c>false</c>.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion


        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelegstatusRenameView));
            this.tableLayoutPanelDialog = new System.Windows.Forms.TableLayoutPanel();
            this.lblHinweisOben = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.txtBelegstatus = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.lblName = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.helpButton = new Torderel.Framework.Windows.Controls.HelpButton();
            this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
            this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.smartPartInfoProvider1 = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.smartPartInfoProvider2 = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.smartPartInfoProvider3 = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.tableLayoutPanelDialog.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelDialog
            // 
            this.tableLayoutPanelDialog.AutoSize = true;
            this.tableLayoutPanelDialog.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelDialog.ColumnCount = 8;
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.Controls.Add(this.lblHinweisOben, 1, 1);
            this.tableLayoutPanelDialog.Controls.Add(this.txtBelegstatus, 4, 3);
            this.tableLayoutPanelDialog.Controls.Add(this.lblName, 1, 3);
            this.tableLayoutPanelDialog.Controls.Add(this.btnOk, 4, 5);
            this.tableLayoutPanelDialog.Controls.Add(this.btnAbbrechen, 6, 5);
            this.tableLayoutPanelDialog.Controls.Add(this.helpButton, 1, 5);
            this.tableLayoutPanelDialog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelDialog.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelDialog.Name = "tableLayoutPanelDialog";
            this.tableLayoutPanelDialog.RowCount = 8;
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelDialog.Size = new System.Drawing.Size(480, 140);
            this.tableLayoutPanelDialog.TabIndex = 5;
            // 
            // lblHinweisOben
            // 
            this.tableLayoutPanelDialog.SetColumnSpan(this.lblHinweisOben, 6);
            this.lblHinweisOben.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHinweisOben.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.lblHinweisOben.Location = new System.Drawing.Point(10, 10);
            this.lblHinweisOben.Margin = new System.Windows.Forms.Padding(0);
            this.lblHinweisOben.Name = "lblHinweisOben";
            this.lblHinweisOben.Size = new System.Drawing.Size(460, 54);
            this.lblHinweisOben.TabIndex = 13;
            this.lblHinweisOben.Text = "Es gibt {0} Belege, die den Belegstatus \"{1}\" verwenden.\n\nWenn Sie den Belegstat" +
                "us umbenennen, wird den {0} betroffenen Belegen der neue Belegstatus zugewiesen " +
                "(Dauer ca. 2 Sekunden pro Beleg).";
            // 
            // txtBelegstatus
            // 
            this.txtBelegstatus.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.tableLayoutPanelDialog.SetColumnSpan(this.txtBelegstatus, 3);
            this.txtBelegstatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBelegstatus.Location = new System.Drawing.Point(210, 74);
            this.txtBelegstatus.Margin = new System.Windows.Forms.Padding(0);
            this.txtBelegstatus.MaxLength = 20;
            this.txtBelegstatus.Name = "txtBelegstatus";
            this.txtBelegstatus.Size = new System.Drawing.Size(260, 22);
            this.txtBelegstatus.TabIndex = 1;
            this.txtBelegstatus.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtBelegstatusKeyDown);
            // 
            // lblName
            // 
            this.tableLayoutPanelDialog.SetColumnSpan(this.lblName, 3);
            this.lblName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.lblName.Location = new System.Drawing.Point(10, 74);
            this.lblName.Margin = new System.Windows.Forms.Padding(0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(200, 23);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Belegstatus: (max. 20 Zeichen)";
            this.lblName.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Bottom;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(300, 107);
            this.btnOk.Margin = new System.Windows.Forms.Padding(0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbbrechen.Location = new System.Drawing.Point(390, 107);
            this.btnAbbrechen.Margin = new System.Windows.Forms.Padding(0);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(80, 23);
            this.btnAbbrechen.TabIndex = 5;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            // 
            // helpButton
            // 
            this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpButton.BackColor = System.Drawing.Color.Transparent;
            this.helpButton.HelpManager = null;
            this.helpButton.Image = ((System.Drawing.Image)(resources.GetObject("helpButton.Image")));
            this.helpButton.Location = new System.Drawing.Point(10, 107);
            this.helpButton.Margin = new System.Windows.Forms.Padding(0);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(24, 23);
            this.helpButton.TabIndex = 6;
            this.helpButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.helpButton.UseVisualStyleBackColor = false;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // windowSmartPartInfo
            // 
            this.windowSmartPartInfo.AcceptButton = null;
            this.windowSmartPartInfo.BorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.windowSmartPartInfo.CancelButton = this.btnAbbrechen;
            this.windowSmartPartInfo.Description = "";
            this.windowSmartPartInfo.MaximizeBox = false;
            this.windowSmartPartInfo.MinimizeBox = false;
            this.windowSmartPartInfo.Modal = true;
            this.windowSmartPartInfo.ShowIcon = false;
            this.windowSmartPartInfo.ShowInTaskbar = false;
            this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.windowSmartPartInfo.Title = "Belegstatus umbenennen";
            // 
            // infoProvider
            // 
            this.infoProvider.Items.Add(this.windowSmartPartInfo);
            // 
            // BelegstatusRenameView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
            this.Controls.Add(this.tableLayoutPanelDialog);
            this.Name = "BelegstatusRenameView";
            this.Size = new System.Drawing.Size(480, 140);
            this.tableLayoutPanelDialog.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        #region Felder

        /// <summary>
        /// Die Databindings.
        /// </summary>
        private readonly BindingSource bindingSource = new BindingSource();
        /// <summary>
        /// The old Dokumentstatus string.
        /// </summary>        
        private string oldDokuStatus = string.Empty;

        #endregion
    }
}
