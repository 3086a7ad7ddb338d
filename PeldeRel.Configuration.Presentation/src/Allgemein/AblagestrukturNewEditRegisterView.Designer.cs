namespace PeldeRel.Configuration.Presentation.Allgemein
{
    partial class AblagestrukturNewEditRegisterView
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AblagestrukturNewEditRegisterView));
            this.tableLayoutPanelDialog = new System.Windows.Forms.TableLayoutPanel();
            this.cmbZugriffsliste = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblZugriffsliste = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.lblOrdner = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.txtRegisterBez = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.txtRegisterId = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.lblRegisterBez = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.lblRegisterId = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.btnSpeichern = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.lblBereichsBezDDMA = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.cmbBereich = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.cmbOrdner = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.helpButton = new Torderel.Framework.Windows.Controls.HelpButton();
            this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
            this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.bindingSourceRegister = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutPanelDialog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceRegister)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelDialog
            // 
            this.tableLayoutPanelDialog.ColumnCount = 7;
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.Controls.Add(this.cmbZugriffsliste, 3, 9);
            this.tableLayoutPanelDialog.Controls.Add(this.lblZugriffsliste, 1, 9);
            this.tableLayoutPanelDialog.Controls.Add(this.lblOrdner, 1, 3);
            this.tableLayoutPanelDialog.Controls.Add(this.txtRegisterBez, 3, 7);
            this.tableLayoutPanelDialog.Controls.Add(this.txtRegisterId, 3, 5);
            this.tableLayoutPanelDialog.Controls.Add(this.lblRegisterBez, 1, 7);
            this.tableLayoutPanelDialog.Controls.Add(this.lblRegisterId, 1, 5);
            this.tableLayoutPanelDialog.Controls.Add(this.btnSpeichern, 3, 11);
            this.tableLayoutPanelDialog.Controls.Add(this.btnAbbrechen, 5, 11);
            this.tableLayoutPanelDialog.Controls.Add(this.lblBereichsBezDDMA, 1, 1);
            this.tableLayoutPanelDialog.Controls.Add(this.cmbBereich, 3, 1);
            this.tableLayoutPanelDialog.Controls.Add(this.cmbOrdner, 3, 3);
            this.tableLayoutPanelDialog.Controls.Add(this.helpButton, 1, 11);
            this.tableLayoutPanelDialog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelDialog.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelDialog.Name = "tableLayoutPanelDialog";
            this.tableLayoutPanelDialog.RowCount = 14;
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelDialog.Size = new System.Drawing.Size(400, 210);
            this.tableLayoutPanelDialog.TabIndex = 2;
            // 
            // cmbZugriffsliste
            // 
            this.tableLayoutPanelDialog.SetColumnSpan(this.cmbZugriffsliste, 3);
            this.cmbZugriffsliste.DisplayMember = null;
            this.cmbZugriffsliste.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbZugriffsliste.Location = new System.Drawing.Point(200, 142);
            this.cmbZugriffsliste.Margin = new System.Windows.Forms.Padding(0);
            this.cmbZugriffsliste.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbZugriffsliste.Name = "cmbZugriffsliste";
            this.cmbZugriffsliste.OwnerWorkItem = null;
            this.cmbZugriffsliste.SelectedItem = null;
            this.cmbZugriffsliste.SelectedRow = null;
            this.cmbZugriffsliste.SelectedValue = null;
            this.cmbZugriffsliste.Size = new System.Drawing.Size(190, 21);
            this.cmbZugriffsliste.TabIndex = 14;
            this.cmbZugriffsliste.ValueMember = null;
            // 
            // lblZugriffsliste
            // 
            this.lblZugriffsliste.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblZugriffsliste.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.lblZugriffsliste.Location = new System.Drawing.Point(10, 142);
            this.lblZugriffsliste.Margin = new System.Windows.Forms.Padding(0);
            this.lblZugriffsliste.Name = "lblZugriffsliste";
            this.lblZugriffsliste.Size = new System.Drawing.Size(180, 23);
            this.lblZugriffsliste.TabIndex = 13;
            this.lblZugriffsliste.Text = "Zugriffsliste:";
            this.lblZugriffsliste.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // lblOrdner
            // 
            this.lblOrdner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOrdner.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.lblOrdner.Location = new System.Drawing.Point(10, 43);
            this.lblOrdner.Margin = new System.Windows.Forms.Padding(0);
            this.lblOrdner.Name = "lblOrdner";
            this.lblOrdner.Size = new System.Drawing.Size(180, 23);
            this.lblOrdner.TabIndex = 11;
            this.lblOrdner.Text = "Übergeordneter Ordner:";
            this.lblOrdner.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // txtRegisterBez
            // 
            this.txtRegisterBez.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.txtRegisterBez.BackColor = System.Drawing.Color.FromArgb(251, 250, 208);
            this.txtRegisterBez.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.tableLayoutPanelDialog.SetColumnSpan(this.txtRegisterBez, 3);
            this.txtRegisterBez.Location = new System.Drawing.Point(200, 109);
            this.txtRegisterBez.Margin = new System.Windows.Forms.Padding(0);
            this.txtRegisterBez.MaxLength = 80;
            this.txtRegisterBez.Name = "txtRegisterBez";
            this.txtRegisterBez.Size = new System.Drawing.Size(190, 22);
            this.txtRegisterBez.TabIndex = 4;
            // 
            // txtRegisterId
            // 
            this.txtRegisterId.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.txtRegisterId.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.tableLayoutPanelDialog.SetColumnSpan(this.txtRegisterId, 3);
            this.txtRegisterId.Enabled = false;
            this.txtRegisterId.Location = new System.Drawing.Point(200, 76);
            this.txtRegisterId.Margin = new System.Windows.Forms.Padding(0);
            this.txtRegisterId.Name = "txtRegisterId";
            this.txtRegisterId.Size = new System.Drawing.Size(190, 22);
            this.txtRegisterId.TabIndex = 3;
            // 
            // lblRegisterBez
            // 
            this.lblRegisterBez.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRegisterBez.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.lblRegisterBez.Location = new System.Drawing.Point(10, 109);
            this.lblRegisterBez.Margin = new System.Windows.Forms.Padding(0);
            this.lblRegisterBez.Name = "lblRegisterBez";
            this.lblRegisterBez.Size = new System.Drawing.Size(180, 23);
            this.lblRegisterBez.TabIndex = 1;
            this.lblRegisterBez.Text = "Register-Bezeichnung:";
            this.lblRegisterBez.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // lblRegisterId
            // 
            this.lblRegisterId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRegisterId.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.lblRegisterId.Location = new System.Drawing.Point(10, 76);
            this.lblRegisterId.Margin = new System.Windows.Forms.Padding(0);
            this.lblRegisterId.Name = "lblRegisterId";
            this.lblRegisterId.Size = new System.Drawing.Size(180, 23);
            this.lblRegisterId.TabIndex = 0;
            this.lblRegisterId.Text = "Register-ID:";
            this.lblRegisterId.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // btnSpeichern
            // 
            this.btnSpeichern.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnSpeichern.Location = new System.Drawing.Point(220, 175);
            this.btnSpeichern.Margin = new System.Windows.Forms.Padding(0);
            this.btnSpeichern.Name = "btnSpeichern";
            this.btnSpeichern.Size = new System.Drawing.Size(80, 23);
            this.btnSpeichern.TabIndex = 5;
            this.btnSpeichern.Text = "OK";
            this.btnSpeichern.UseVisualStyleBackColor = true;
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAbbrechen.Location = new System.Drawing.Point(310, 175);
            this.btnAbbrechen.Margin = new System.Windows.Forms.Padding(0);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(80, 23);
            this.btnAbbrechen.TabIndex = 6;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            // 
            // lblBereichsBezDDMA
            // 
            this.lblBereichsBezDDMA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblBereichsBezDDMA.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.lblBereichsBezDDMA.Location = new System.Drawing.Point(10, 10);
            this.lblBereichsBezDDMA.Margin = new System.Windows.Forms.Padding(0);
            this.lblBereichsBezDDMA.Name = "lblBereichsBezDDMA";
            this.lblBereichsBezDDMA.Size = new System.Drawing.Size(180, 23);
            this.lblBereichsBezDDMA.TabIndex = 2;
            this.lblBereichsBezDDMA.Text = "Übergeordneter Bereich:";
            this.lblBereichsBezDDMA.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // cmbBereich
            // 
            this.tableLayoutPanelDialog.SetColumnSpan(this.cmbBereich, 3);
            this.cmbBereich.DisplayMember = null;
            this.cmbBereich.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbBereich.Location = new System.Drawing.Point(200, 10);
            this.cmbBereich.Margin = new System.Windows.Forms.Padding(0);
            this.cmbBereich.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbBereich.Name = "cmbBereich";
            this.cmbBereich.OwnerWorkItem = null;
            this.cmbBereich.SelectedItem = null;
            this.cmbBereich.SelectedRow = null;
            this.cmbBereich.SelectedValue = null;
            this.cmbBereich.Size = new System.Drawing.Size(190, 21);
            this.cmbBereich.TabIndex = 1;
            this.cmbBereich.ValueMember = null;
            // 
            // cmbOrdner
            // 
            this.tableLayoutPanelDialog.SetColumnSpan(this.cmbOrdner, 3);
            this.cmbOrdner.DisplayMember = null;
            this.cmbOrdner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbOrdner.Location = new System.Drawing.Point(200, 43);
            this.cmbOrdner.Margin = new System.Windows.Forms.Padding(0);
            this.cmbOrdner.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbOrdner.Name = "cmbOrdner";
            this.cmbOrdner.OwnerWorkItem = null;
            this.cmbOrdner.SelectedItem = null;
            this.cmbOrdner.SelectedRow = null;
            this.cmbOrdner.SelectedValue = null;
            this.cmbOrdner.Size = new System.Drawing.Size(190, 21);
            this.cmbOrdner.TabIndex = 2;
            this.cmbOrdner.ValueMember = null;
            // 
            // helpButton
            // 
            this.helpButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.helpButton.BackColor = System.Drawing.Color.Transparent;
            this.helpButton.HelpManager = null;
            this.helpButton.Image = ((System.Drawing.Image)(resources.GetObject("helpButton.Image")));
            this.helpButton.Location = new System.Drawing.Point(10, 175);
            this.helpButton.Margin = new System.Windows.Forms.Padding(0);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(24, 23);
            this.helpButton.TabIndex = 12;
            this.helpButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.helpButton.UseVisualStyleBackColor = false;
            this.helpButton.Click += new System.EventHandler(this.HelpButtonClick);
            // 
            // windowSmartPartInfo
            // 
            this.windowSmartPartInfo.AcceptButton = this.btnSpeichern;
            this.windowSmartPartInfo.BorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.windowSmartPartInfo.CancelButton = this.btnAbbrechen;
            this.windowSmartPartInfo.Description = "";
            this.windowSmartPartInfo.MaximizeBox = false;
            this.windowSmartPartInfo.MinimizeBox = false;
            this.windowSmartPartInfo.Modal = true;
            this.windowSmartPartInfo.ShowIcon = false;
            this.windowSmartPartInfo.ShowInTaskbar = false;
            this.windowSmartPartInfo.Size = new System.Drawing.Size(400, 210);
            this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.windowSmartPartInfo.Title = "Erfassen/Bearbeiten - Register";
            // 
            // infoProvider
            // 
            this.infoProvider.Items.Add(this.windowSmartPartInfo);
            // 
            // AblagestrukturNewEditRegisterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
            this.Controls.Add(this.tableLayoutPanelDialog);
            this.Name = "AblagestrukturNewEditRegisterView";
            this.Size = new System.Drawing.Size(400, 210);
            this.tableLayoutPanelDialog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceRegister)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDialog;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblOrdner;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox txtRegisterBez;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox txtRegisterId;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblRegisterBez;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblRegisterId;
        private System.Windows.Forms.Button btnSpeichern;
        private System.Windows.Forms.Button btnAbbrechen;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblBereichsBezDDMA;
        private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
        private System.Windows.Forms.BindingSource bindingSourceRegister;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbBereich;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbOrdner;
        private Torderel.Framework.Windows.Controls.HelpButton helpButton;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblZugriffsliste;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbZugriffsliste;
        private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;
    }
}
