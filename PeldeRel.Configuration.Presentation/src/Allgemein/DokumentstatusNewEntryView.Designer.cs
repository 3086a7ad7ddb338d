namespace PeldeRel.Configuration.Presentation.Allgemein
{
	public partial class DokumentstatusNewEntryView
	{
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanelDialog = new System.Windows.Forms.TableLayoutPanel();
			this.lblName = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.btnAbbrechen = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.txtDokumentstatus = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
			this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
			this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
			this.smartPartInfoProvider1 = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
			this.markerProvider1 = new Torderel.Framework.Windows.Controls.ExtenderProviders.MarkerProvider();
			this.tableLayoutPanelDialog.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.markerProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanelDialog
			// 
			this.tableLayoutPanelDialog.ColumnCount = 7;
			this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
			this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDialog.Controls.Add(this.lblName, 1, 1);
			this.tableLayoutPanelDialog.Controls.Add(this.btnAbbrechen, 5, 3);
			this.tableLayoutPanelDialog.Controls.Add(this.btnOk, 2, 3);
			this.tableLayoutPanelDialog.Controls.Add(this.txtDokumentstatus, 3, 1);
			this.tableLayoutPanelDialog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelDialog.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanelDialog.Name = "tableLayoutPanelDialog";
			this.tableLayoutPanelDialog.RowCount = 6;
			this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelDialog.Size = new System.Drawing.Size(421, 78);
			this.tableLayoutPanelDialog.TabIndex = 3;
			// 
			// lblName
			// 
			this.lblName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.lblName.Location = new System.Drawing.Point(10, 10);
			this.lblName.Margin = new System.Windows.Forms.Padding(0);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(220, 23);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "Neuer Dokumentstatus (max. 20 Zeichen):";
			this.lblName.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
			// 
			// btnAbbrechen
			// 
			this.btnAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAbbrechen.Location = new System.Drawing.Point(331, 43);
			this.btnAbbrechen.Margin = new System.Windows.Forms.Padding(0);
			this.btnAbbrechen.Name = "btnAbbrechen";
			this.markerProvider1.SetNoteLinkText(this.btnAbbrechen, "");
			this.markerProvider1.SetNoteText(this.btnAbbrechen, "");
			this.btnAbbrechen.Size = new System.Drawing.Size(80, 23);
			this.btnAbbrechen.TabIndex = 5;
			this.btnAbbrechen.Text = "Abbrechen";
			this.btnAbbrechen.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanelDialog.SetColumnSpan(this.btnOk, 2);
			this.btnOk.Enabled = false;
			this.btnOk.Location = new System.Drawing.Point(247, 43);
			this.btnOk.Margin = new System.Windows.Forms.Padding(0);
			this.btnOk.Name = "btnOk";
			this.markerProvider1.SetNoteLinkText(this.btnOk, "");
			this.markerProvider1.SetNoteText(this.btnOk, "");
			this.btnOk.Size = new System.Drawing.Size(74, 23);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// txtDokumentstatus
			// 
			this.txtDokumentstatus.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
			this.tableLayoutPanelDialog.SetColumnSpan(this.txtDokumentstatus, 3);
			this.txtDokumentstatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtDokumentstatus.Location = new System.Drawing.Point(235, 10);
			this.markerProvider1.SetMandatory(this.txtDokumentstatus, true);
			this.txtDokumentstatus.Margin = new System.Windows.Forms.Padding(0);
			this.txtDokumentstatus.MaxLength = 20;
			this.txtDokumentstatus.Name = "txtDokumentstatus";
			this.markerProvider1.SetNoteLinkText(this.txtDokumentstatus, "");
			this.markerProvider1.SetNoteText(this.txtDokumentstatus, "");
			this.txtDokumentstatus.Size = new System.Drawing.Size(176, 22);
			this.txtDokumentstatus.TabIndex = 1;
			this.txtDokumentstatus.TextChanged += new System.EventHandler(this.TxtDokumentstatusTextChanged);
			this.txtDokumentstatus.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtDokumentstatusKeyDown);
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
			this.windowSmartPartInfo.Size = new System.Drawing.Size(421, 78);
			this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.windowSmartPartInfo.Title = "Neuen Dokumentstatus anlegen";
			// 
			// infoProvider
			// 
			this.infoProvider.Items.Add(this.windowSmartPartInfo);
			this.markerProvider1.LegacyFieldColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
			this.markerProvider1.NoteFieldColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			// 
			// DokumentstatusNewEntryView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
			this.Controls.Add(this.tableLayoutPanelDialog);
			this.Name = "DokumentstatusNewEntryView";
			this.Size = new System.Drawing.Size(421, 78);
			this.tableLayoutPanelDialog.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.markerProvider1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDialog;
		private Torderel.Framework.Windows.Controls.ExtendedTextBox txtDokumentstatus;
		private Torderel.Framework.Windows.Controls.ExtendedLabel lblName;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnAbbrechen;
		private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
		private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider smartPartInfoProvider1;
		private Torderel.Framework.Windows.Controls.ExtenderProviders.MarkerProvider markerProvider1;
		private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;
	}
}
