using Framework = Torderel.Framework;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    partial class AblagestrukturNewEditBereichView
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AblagestrukturNewEditBereichView));
            this.tableLayoutPanelDialog = new System.Windows.Forms.TableLayoutPanel();
            this.txtBereichsBezDdma = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.txtBereichsId = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.lblZugriffsliste = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.lblBereichsBezDDMA = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.lblBereichsId = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.btnSpeichern = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.cmbZugriffsliste = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.helpButton = new Torderel.Framework.Windows.Controls.HelpButton();
            this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
            this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.bindingSourceBereich = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutPanelDialog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceBereich)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelDialog
            // 
            this.tableLayoutPanelDialog.ColumnCount = 7;
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.Controls.Add(this.txtBereichsBezDdma, 3, 3);
            this.tableLayoutPanelDialog.Controls.Add(this.txtBereichsId, 3, 1);
            this.tableLayoutPanelDialog.Controls.Add(this.lblZugriffsliste, 1, 5);
            this.tableLayoutPanelDialog.Controls.Add(this.lblBereichsBezDDMA, 1, 3);
            this.tableLayoutPanelDialog.Controls.Add(this.lblBereichsId, 1, 1);
            this.tableLayoutPanelDialog.Controls.Add(this.btnSpeichern, 3, 7);
            this.tableLayoutPanelDialog.Controls.Add(this.btnAbbrechen, 5, 7);
            this.tableLayoutPanelDialog.Controls.Add(this.cmbZugriffsliste, 3, 5);
            this.tableLayoutPanelDialog.Controls.Add(this.helpButton, 1, 7);
            this.tableLayoutPanelDialog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelDialog.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelDialog.Name = "tableLayoutPanelDialog";
            this.tableLayoutPanelDialog.RowCount = 10;
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelDialog.Size = new System.Drawing.Size(400, 144);
            this.tableLayoutPanelDialog.TabIndex = 2;
            // 
            // txtBereichsBezDdma
            // 
            this.txtBereichsBezDdma.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.txtBereichsBezDdma.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(250)))), ((int)(((byte)(208)))));
            this.txtBereichsBezDdma.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Right;
            this.tableLayoutPanelDialog.SetColumnSpan(this.txtBereichsBezDdma, 3);
            this.txtBereichsBezDdma.Location = new System.Drawing.Point(220, 43);
            this.txtBereichsBezDdma.Margin = new System.Windows.Forms.Padding(0);
            this.txtBereichsBezDdma.MaxLength = 60;
            this.txtBereichsBezDdma.Name = "txtBereichsBezDdma";
            this.txtBereichsBezDdma.Size = new System.Drawing.Size(170, 22);
            this.txtBereichsBezDdma.TabIndex = 2;
            // 
            // txtBereichsId
            // 
            this.txtBereichsId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.txtBereichsId.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Right;
            this.tableLayoutPanelDialog.SetColumnSpan(this.txtBereichsId, 3);
            this.txtBereichsId.Enabled = false;
            this.txtBereichsId.Location = new System.Drawing.Point(220, 10);
            this.txtBereichsId.Margin = new System.Windows.Forms.Padding(0);
            this.txtBereichsId.Name = "txtBereichsId";
            this.txtBereichsId.Size = new System.Drawing.Size(170, 22);
            this.txtBereichsId.TabIndex = 1;
            // 
            // lblZugriffsliste
            // 
            this.lblZugriffsliste.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblZugriffsliste.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lblZugriffsliste.Location = new System.Drawing.Point(10, 76);
            this.lblZugriffsliste.Margin = new System.Windows.Forms.Padding(0);
            this.lblZugriffsliste.Name = "lblZugriffsliste";
            this.lblZugriffsliste.Size = new System.Drawing.Size(200, 23);
            this.lblZugriffsliste.TabIndex = 3;
            this.lblZugriffsliste.Text = "Bereichs-Zugriffsliste:";
            this.lblZugriffsliste.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // lblBereichsBezDDMA
            // 
            this.lblBereichsBezDDMA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblBereichsBezDDMA.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lblBereichsBezDDMA.Location = new System.Drawing.Point(10, 43);
            this.lblBereichsBezDDMA.Margin = new System.Windows.Forms.Padding(0);
            this.lblBereichsBezDDMA.Name = "lblBereichsBezDDMA";
            this.lblBereichsBezDDMA.Size = new System.Drawing.Size(200, 23);
            this.lblBereichsBezDDMA.TabIndex = 2;
            this.lblBereichsBezDDMA.Text = "Bereichs-Bezeichnung:";
            this.lblBereichsBezDDMA.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // lblBereichsId
            // 
            this.lblBereichsId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblBereichsId.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lblBereichsId.Location = new System.Drawing.Point(10, 10);
            this.lblBereichsId.Margin = new System.Windows.Forms.Padding(0);
            this.lblBereichsId.Name = "lblBereichsId";
            this.lblBereichsId.Size = new System.Drawing.Size(200, 23);
            this.lblBereichsId.TabIndex = 0;
            this.lblBereichsId.Text = "Bereichs-ID:";
            this.lblBereichsId.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // btnSpeichern
            // 
            this.btnSpeichern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSpeichern.Location = new System.Drawing.Point(220, 109);
            this.btnSpeichern.Margin = new System.Windows.Forms.Padding(0);
            this.btnSpeichern.Name = "btnSpeichern";
            this.btnSpeichern.Size = new System.Drawing.Size(80, 23);
            this.btnSpeichern.TabIndex = 4;
            this.btnSpeichern.Text = "OK";
            this.btnSpeichern.UseVisualStyleBackColor = true;
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbbrechen.Location = new System.Drawing.Point(310, 109);
            this.btnAbbrechen.Margin = new System.Windows.Forms.Padding(0);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(80, 23);
            this.btnAbbrechen.TabIndex = 5;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            // 
            // cmbZugriffsliste
            // 
            this.tableLayoutPanelDialog.SetColumnSpan(this.cmbZugriffsliste, 3);
            this.cmbZugriffsliste.DisplayMember = null;
            this.cmbZugriffsliste.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbZugriffsliste.Location = new System.Drawing.Point(220, 76);
            this.cmbZugriffsliste.Margin = new System.Windows.Forms.Padding(0);
            this.cmbZugriffsliste.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbZugriffsliste.Name = "cmbZugriffsliste";
            this.cmbZugriffsliste.OwnerWorkItem = null;
            this.cmbZugriffsliste.SelectedItem = null;
            this.cmbZugriffsliste.SelectedRow = null;
            this.cmbZugriffsliste.SelectedValue = null;
            this.cmbZugriffsliste.Size = new System.Drawing.Size(170, 21);
            this.cmbZugriffsliste.TabIndex = 3;
            this.cmbZugriffsliste.ValueMember = null;
            // 
            // helpButton
            // 
            this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpButton.BackColor = System.Drawing.Color.Transparent;
            this.helpButton.HelpManager = null;
            this.helpButton.Image = ((System.Drawing.Image)(resources.GetObject("helpButton.Image")));
            this.helpButton.Location = new System.Drawing.Point(10, 109);
            this.helpButton.Margin = new System.Windows.Forms.Padding(0);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(24, 23);
            this.helpButton.TabIndex = 6;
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
            this.windowSmartPartInfo.Size = new System.Drawing.Size(400, 144);
            this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.windowSmartPartInfo.Title = "Erfassen/Bearbeiten - Bereich";
            // 
            // infoProvider
            // 
            this.infoProvider.Items.Add(this.windowSmartPartInfo);
            // 
            // AblagestrukturNewEditBereichView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
            this.Controls.Add(this.tableLayoutPanelDialog);
            this.Name = "AblagestrukturNewEditBereichView";
            this.Size = new System.Drawing.Size(400, 144);
            this.tableLayoutPanelDialog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceBereich)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDialog;
        private Framework.Windows.Controls.ExtendedTextBox txtBereichsBezDdma;
        private Framework.Windows.Controls.ExtendedTextBox txtBereichsId;
        private Framework.Windows.Controls.ExtendedLabel lblZugriffsliste;
        private Framework.Windows.Controls.ExtendedLabel lblBereichsBezDDMA;
        private Framework.Windows.Controls.ExtendedLabel lblBereichsId;
        private System.Windows.Forms.Button btnSpeichern;
        private System.Windows.Forms.Button btnAbbrechen;
        private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
        private System.Windows.Forms.BindingSource bindingSourceBereich;
        private Framework.Windows.Controls.ExtendedGridComboBox cmbZugriffsliste;
        private Framework.Windows.Controls.HelpButton helpButton;
        private Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;
    }
}
