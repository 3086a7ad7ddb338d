using Framework = Torderel.Framework;

namespace PeldeRel.Configuration.Presentation.Allgemein.Status
{
    partial class DokumentstatusDeleteView
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DokumentstatusDeleteView));
			this.tableLayoutPanelDialog = new System.Windows.Forms.TableLayoutPanel();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnAbbrechen = new System.Windows.Forms.Button();
			this.helpButton = new Torderel.Framework.Windows.Controls.HelpButton();
			this.lblHinweisOben = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.cmbStatus = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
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
			this.tableLayoutPanelDialog.ColumnCount = 9;
			this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
			this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDialog.Controls.Add(this.btnOk, 5, 4);
			this.tableLayoutPanelDialog.Controls.Add(this.btnAbbrechen, 7, 4);
			this.tableLayoutPanelDialog.Controls.Add(this.helpButton, 1, 4);
			this.tableLayoutPanelDialog.Controls.Add(this.lblHinweisOben, 1, 1);
			this.tableLayoutPanelDialog.Controls.Add(this.cmbStatus, 2, 2);
			this.tableLayoutPanelDialog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelDialog.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanelDialog.Name = "tableLayoutPanelDialog";
			this.tableLayoutPanelDialog.RowCount = 7;
			this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanelDialog.Size = new System.Drawing.Size(560, 136);
			this.tableLayoutPanelDialog.TabIndex = 5;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Enabled = false;
			this.btnOk.Location = new System.Drawing.Point(380, 103);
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
			this.btnAbbrechen.Location = new System.Drawing.Point(470, 103);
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
			this.helpButton.Location = new System.Drawing.Point(10, 103);
			this.helpButton.Margin = new System.Windows.Forms.Padding(0);
			this.helpButton.Name = "helpButton";
			this.helpButton.Size = new System.Drawing.Size(24, 23);
			this.helpButton.TabIndex = 6;
			this.helpButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.helpButton.UseVisualStyleBackColor = false;
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// lblHinweisOben
			// 
			this.tableLayoutPanelDialog.SetColumnSpan(this.lblHinweisOben, 7);
			this.lblHinweisOben.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblHinweisOben.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15))))); 
			this.lblHinweisOben.Location = new System.Drawing.Point(10, 10);
			this.lblHinweisOben.Margin = new System.Windows.Forms.Padding(0);
			this.lblHinweisOben.Name = "lblHinweisOben";
			this.lblHinweisOben.Size = new System.Drawing.Size(540, 60);
			this.lblHinweisOben.TabIndex = 16;
			this.lblHinweisOben.Text = resources.GetString("lblHinweisOben.Text");
			// 
			// cmbStatus
			// 
			this.tableLayoutPanelDialog.SetColumnSpan(this.cmbStatus, 3);
			this.cmbStatus.DisplayMember = null;
			this.cmbStatus.InputPrompt = "Bitte wählen";
			this.cmbStatus.Location = new System.Drawing.Point(53, 73);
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
			this.windowSmartPartInfo.Size = new System.Drawing.Size(560, 136);
			this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.windowSmartPartInfo.Title = "Dokumentstatus löschen";
			// 
			// infoProvider
			// 
			this.infoProvider.Items.Add(this.windowSmartPartInfo);
			// 
			// DokumentstatusDeleteView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
			this.Controls.Add(this.tableLayoutPanelDialog);
			this.Name = "DokumentstatusDeleteView";
			this.Size = new System.Drawing.Size(560, 136);
			this.tableLayoutPanelDialog.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDialog;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnAbbrechen;
        private Framework.Windows.Controls.HelpButton helpButton;
        private Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
        private Framework.PresentationModel.SmartParts.SmartPartInfoProvider smartPartInfoProvider1;
        private Framework.PresentationModel.SmartParts.SmartPartInfoProvider smartPartInfoProvider2;
        private Framework.PresentationModel.SmartParts.SmartPartInfoProvider smartPartInfoProvider3;
        private Framework.Windows.Controls.ExtendedGridComboBox cmbStatus;
        private Framework.Windows.Controls.ExtendedLabel lblHinweisOben;
        private Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;

    }
}
