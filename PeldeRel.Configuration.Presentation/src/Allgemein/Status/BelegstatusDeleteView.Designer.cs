using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.Windows.Utilities;
using System.ComponentModel;
using System.Windows.Forms;


namespace PeldeRel.Configuration.Presentation.Allgemein.Status
{
    partial class BelegstatusDeleteView
    {
        #region Felder

        private IContainer components;
        private TableLayoutPanel tableLayoutPanelDialog;
        private Button btnOk;
        private Button btnAbbrechen;
        private Torderel.Framework.Windows.Controls.HelpButton helpButton;
        private ExtendedGridComboBox cmbStatus;
        private ExtendedLabel lblHinweisOben;
        private WindowSmartPartInfo windowSmartPartInfo;
        private SmartPartInfoProvider smartPartInfoProvider1;
        private SmartPartInfoProvider smartPartInfoProvider2;
        private SmartPartInfoProvider smartPartInfoProvider3;
        private SmartPartInfoProvider smartPartInfoProvider4;
        private SmartPartInfoProvider infoProvider;

        #endregion

        #region Methoden

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelegstatusDeleteView));
            this.tableLayoutPanelDialog = new TableLayoutPanel();
            this.btnOk = new Button();
            this.btnAbbrechen = new Button();
            this.helpButton = new Torderel.Framework.Windows.Controls.HelpButton();
            this.cmbStatus = new ExtendedGridComboBox();
            this.lblHinweisOben = new ExtendedLabel();
            this.windowSmartPartInfo = new WindowSmartPartInfo();
            this.infoProvider = new SmartPartInfoProvider();
            this.smartPartInfoProvider1 = new SmartPartInfoProvider();
            this.smartPartInfoProvider2 = new SmartPartInfoProvider();
            this.smartPartInfoProvider3 = new SmartPartInfoProvider();
            this.smartPartInfoProvider4 = new SmartPartInfoProvider();
            this.tableLayoutPanelDialog.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelDialog
            // 
            this.tableLayoutPanelDialog.ColumnCount = 9;
            this.tableLayoutPanelDialog.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.Controls.Add(this.btnOk, 5, 6);
            this.tableLayoutPanelDialog.Controls.Add(this.btnAbbrechen, 7, 6);
            this.tableLayoutPanelDialog.Controls.Add(this.helpButton, 1, 6);
            this.tableLayoutPanelDialog.Controls.Add(this.cmbStatus, 1, 3);
            this.tableLayoutPanelDialog.Controls.Add(this.lblHinweisOben, 1, 1);
            this.tableLayoutPanelDialog.Dock = DockStyle.Fill;
            this.tableLayoutPanelDialog.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelDialog.Name = "tableLayoutPanelDialog";
            this.tableLayoutPanelDialog.RowCount = 9;
            this.tableLayoutPanelDialog.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new RowStyle(SizeType.Absolute, 60F));
            this.tableLayoutPanelDialog.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelDialog.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelDialog.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanelDialog.Size = new System.Drawing.Size(560, 150);
            this.tableLayoutPanelDialog.TabIndex = 6;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(380, 113);
            this.btnOk.Margin = new Padding(0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnAbbrechen.Location = new System.Drawing.Point(470, 113);
            this.btnAbbrechen.Margin = new Padding(0);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(80, 23);
            this.btnAbbrechen.TabIndex = 5;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            // 
            // helpButton
            // 
            this.helpButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.helpButton.BackColor = System.Drawing.Color.Transparent;
            this.helpButton.HelpManager = null;
            this.helpButton.Image = (System.Drawing.Image)resources.GetObject("helpButton.Image");
            this.helpButton.Location = new System.Drawing.Point(10, 113);
            this.helpButton.Margin = new Padding(0);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(24, 23);
            this.helpButton.TabIndex = 6;
            this.helpButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.helpButton.UseVisualStyleBackColor = false;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // cmbStatus
            // 
            this.tableLayoutPanelDialog.SetColumnSpan(this.cmbStatus, 3);
            this.cmbStatus.DisplayMember = null;
            this.cmbStatus.InputPrompt = "Bitte wählen";
            this.cmbStatus.Location = new System.Drawing.Point(30, 83);
            this.cmbStatus.Margin = new Padding(20, 3, 3, 3);
            this.cmbStatus.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbStatus.Name = "cmbStatus";
            this.cmbStatus.OwnerWorkItem = null;
            this.cmbStatus.SelectedItem = null;
            this.cmbStatus.SelectedRow = null;
            this.cmbStatus.SelectedValue = null;
            this.cmbStatus.Size = new System.Drawing.Size(160, 21);
            this.cmbStatus.TabIndex = 14;
            this.cmbStatus.ValueMember = null;
            this.cmbStatus.SelectedValueChanged += new System.EventHandler(this.CmbStatusSelectedValueChanged);
            // 
            // lblHinweisOben
            // 
            this.tableLayoutPanelDialog.SetColumnSpan(this.lblHinweisOben, 7);
            this.lblHinweisOben.Dock = DockStyle.Fill;
            this.lblHinweisOben.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lblHinweisOben.Location = new System.Drawing.Point(13, 13);
            this.lblHinweisOben.Name = "lblHinweisOben";
            this.lblHinweisOben.Size = new System.Drawing.Size(534, 54);
            this.lblHinweisOben.TabIndex = 16;
            this.lblHinweisOben.Text = resources.GetString("lblHinweisOben.Text");
            // 
            // windowSmartPartInfo
            // 
            this.windowSmartPartInfo.AcceptButton = null;
            this.windowSmartPartInfo.BorderStyle = FormBorderStyle.FixedDialog;
            this.windowSmartPartInfo.CancelButton = this.btnAbbrechen;
            this.windowSmartPartInfo.Description = "";
            this.windowSmartPartInfo.MaximizeBox = false;
            this.windowSmartPartInfo.MinimizeBox = false;
            this.windowSmartPartInfo.Modal = true;
            this.windowSmartPartInfo.ShowIcon = false;
            this.windowSmartPartInfo.ShowInTaskbar = false;
            this.windowSmartPartInfo.Size = new System.Drawing.Size(560, 150);
            this.windowSmartPartInfo.StartPosition = FormStartPosition.CenterScreen;
            this.windowSmartPartInfo.Title = "Belegestatus löschen";
            // 
            // infoProvider
            // 
            this.infoProvider.Items.Add(this.windowSmartPartInfo);
            // 
            // BelegstatusDeleteView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
            this.Controls.Add(this.tableLayoutPanelDialog);
            this.Name = "BelegstatusDeleteView";
            this.Size = new System.Drawing.Size(560, 150);
            this.tableLayoutPanelDialog.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Properties

        [CreateNew]
        public BelegstatusDeleteController Controller { get; set; }

        #endregion
    }
}
