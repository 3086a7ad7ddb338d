using Framework = Torderel.Framework;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
	partial class AblagestrukturDeleteView
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
		private Framework.Windows.Controls.ExtendedLabel lblInfo;
		private Framework.Windows.Controls.ExtendedLabel extendedLabel1;
		private Framework.Windows.Controls.ExtendedLabel lblRegister;
		private Framework.Windows.Controls.ExtendedLabel lblOrdner;
		private Framework.Windows.Controls.ExtendedLabel lblBereich;
		private System.Windows.Forms.Button btnAbbrechen;
		private System.Windows.Forms.Button btnSpeichern;
		private System.Windows.Forms.PictureBox pictureBoxInfo;
		private System.Windows.Forms.ListBox listBoxDoks;
		private Framework.Windows.Controls.ExtendedGridComboBox cmbBereich;
		private Framework.Windows.Controls.ExtendedGridComboBox cmbOrdner;
		private Framework.Windows.Controls.ExtendedGridComboBox cmbRegister;
		private Framework.Windows.Controls.HelpButton helpButton;
		private Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AblagestrukturDeleteView));
			this.windowSmartPartInfo = new Framework.Windows.Forms.WindowSmartPartInfo();
			this.btnSpeichern = new System.Windows.Forms.Button();
			this.btnAbbrechen = new System.Windows.Forms.Button();
			this.infoProvider = new Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
			this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
			this.lblInfo = new Framework.Windows.Controls.ExtendedLabel();
			this.extendedLabel1 = new Framework.Windows.Controls.ExtendedLabel();
			this.lblRegister = new Framework.Windows.Controls.ExtendedLabel();
			this.lblOrdner = new Framework.Windows.Controls.ExtendedLabel();
			this.lblBereich = new Framework.Windows.Controls.ExtendedLabel();
			this.pictureBoxInfo = new System.Windows.Forms.PictureBox();
			this.listBoxDoks = new System.Windows.Forms.ListBox();
			this.cmbBereich = new Framework.Windows.Controls.ExtendedGridComboBox();
			this.cmbOrdner = new Framework.Windows.Controls.ExtendedGridComboBox();
			this.cmbRegister = new Framework.Windows.Controls.ExtendedGridComboBox();
			this.helpButton = new Framework.Windows.Controls.HelpButton();
			this.tableLayoutPanelMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).BeginInit();
			this.SuspendLayout();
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
			this.windowSmartPartInfo.Size = new System.Drawing.Size(562, 319);
			this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.windowSmartPartInfo.Title = "Löschassistent";
			this.infoProvider.Items.Add(this.windowSmartPartInfo);
			// 
			// btnSpeichern
			// 
			this.btnSpeichern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSpeichern.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnSpeichern.Location = new System.Drawing.Point(380, 285);
			this.btnSpeichern.Margin = new System.Windows.Forms.Padding(0);
			this.btnSpeichern.Name = "btnSpeichern";
			this.btnSpeichern.Size = new System.Drawing.Size(80, 23);
			this.btnSpeichern.TabIndex = 1;
			this.btnSpeichern.Text = "OK";
			this.btnSpeichern.UseVisualStyleBackColor = true;
			// 
			// btnAbbrechen
			// 
			this.btnAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnAbbrechen.Location = new System.Drawing.Point(470, 285);
			this.btnAbbrechen.Margin = new System.Windows.Forms.Padding(0);
			this.btnAbbrechen.Name = "btnAbbrechen";
			this.btnAbbrechen.Size = new System.Drawing.Size(80, 23);
			this.btnAbbrechen.TabIndex = 0;
			this.btnAbbrechen.Text = "Abbrechen";
			this.btnAbbrechen.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanelMain
			// 
			this.tableLayoutPanelMain.ColumnCount = 10;
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelMain.Controls.Add(this.lblInfo, 3, 1);
			this.tableLayoutPanelMain.Controls.Add(this.extendedLabel1, 3, 5);
			this.tableLayoutPanelMain.Controls.Add(this.lblRegister, 3, 11);
			this.tableLayoutPanelMain.Controls.Add(this.lblOrdner, 3, 9);
			this.tableLayoutPanelMain.Controls.Add(this.lblBereich, 3, 7);
			this.tableLayoutPanelMain.Controls.Add(this.btnAbbrechen, 7, 13);
			this.tableLayoutPanelMain.Controls.Add(this.btnSpeichern, 5, 13);
			this.tableLayoutPanelMain.Controls.Add(this.pictureBoxInfo, 1, 1);
			this.tableLayoutPanelMain.Controls.Add(this.listBoxDoks, 3, 3);
			this.tableLayoutPanelMain.Controls.Add(this.cmbBereich, 5, 7);
			this.tableLayoutPanelMain.Controls.Add(this.cmbOrdner, 5, 9);
			this.tableLayoutPanelMain.Controls.Add(this.cmbRegister, 5, 11);
			this.tableLayoutPanelMain.Controls.Add(this.helpButton, 1, 13);
			this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			this.tableLayoutPanelMain.RowCount = 16;
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanelMain.Size = new System.Drawing.Size(562, 319);
			this.tableLayoutPanelMain.TabIndex = 1;
			// 
			// lblInfo
			// 
			this.tableLayoutPanelMain.SetColumnSpan(this.lblInfo, 5);
			this.lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.lblInfo.Location = new System.Drawing.Point(50, 10);
			this.lblInfo.Margin = new System.Windows.Forms.Padding(0);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(500, 23);
			this.lblInfo.TabIndex = 12;
			this.lblInfo.Text = "Folgende der ausgewählten Bereich/Ordner/Register enthalten Dokumente:";
			this.lblInfo.VerticalAlign = Framework.Windows.Controls.VerticalAlignment.Center;
			// 
			// extendedLabel1
			// 
			this.tableLayoutPanelMain.SetColumnSpan(this.extendedLabel1, 5);
			this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.extendedLabel1.Location = new System.Drawing.Point(50, 153);
			this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
			this.extendedLabel1.Name = "extendedLabel1";
			this.extendedLabel1.Size = new System.Drawing.Size(500, 23);
			this.extendedLabel1.TabIndex = 10;
			this.extendedLabel1.Text = "Dokumente verschieben nach:";
			this.extendedLabel1.VerticalAlign = Framework.Windows.Controls.VerticalAlignment.Center;
			// 
			// lblRegister
			// 
			this.lblRegister.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblRegister.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.lblRegister.Location = new System.Drawing.Point(70, 252);
			this.lblRegister.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
			this.lblRegister.Name = "lblRegister";
			this.lblRegister.Size = new System.Drawing.Size(80, 23);
			this.lblRegister.TabIndex = 6;
			this.lblRegister.Text = "Register:";
			this.lblRegister.VerticalAlign = Framework.Windows.Controls.VerticalAlignment.Center;
			// 
			// lblOrdner
			// 
			this.lblOrdner.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblOrdner.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.lblOrdner.Location = new System.Drawing.Point(70, 219);
			this.lblOrdner.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
			this.lblOrdner.Name = "lblOrdner";
			this.lblOrdner.Size = new System.Drawing.Size(80, 23);
			this.lblOrdner.TabIndex = 5;
			this.lblOrdner.Text = "Ordner:";
			this.lblOrdner.VerticalAlign = Framework.Windows.Controls.VerticalAlignment.Center;
			// 
			// lblBereich
			// 
			this.lblBereich.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblBereich.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.lblBereich.Location = new System.Drawing.Point(70, 186);
			this.lblBereich.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
			this.lblBereich.Name = "lblBereich";
			this.lblBereich.Size = new System.Drawing.Size(80, 23);
			this.lblBereich.TabIndex = 4;
			this.lblBereich.Text = "Bereich:";
			this.lblBereich.VerticalAlign = Framework.Windows.Controls.VerticalAlignment.Center;
			// 
			// pictureBoxInfo
			// 
			this.tableLayoutPanelMain.SetColumnSpan(this.pictureBoxInfo, 2);
			this.pictureBoxInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxInfo.Image = global::PeldeRel.Configuration.Presentation.ResourcesConfiguration.SI_Information_32x32;
			this.pictureBoxInfo.Location = new System.Drawing.Point(10, 10);
			this.pictureBoxInfo.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBoxInfo.Name = "pictureBoxInfo";
			this.tableLayoutPanelMain.SetRowSpan(this.pictureBoxInfo, 2);
			this.pictureBoxInfo.Size = new System.Drawing.Size(40, 33);
			this.pictureBoxInfo.TabIndex = 15;
			this.pictureBoxInfo.TabStop = false;
			// 
			// listBoxDoks
			// 
			this.tableLayoutPanelMain.SetColumnSpan(this.listBoxDoks, 5);
			this.listBoxDoks.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBoxDoks.FormattingEnabled = true;
			this.listBoxDoks.Location = new System.Drawing.Point(50, 43);
			this.listBoxDoks.Margin = new System.Windows.Forms.Padding(0);
			this.listBoxDoks.Name = "listBoxDoks";
			this.listBoxDoks.Size = new System.Drawing.Size(500, 100);
			this.listBoxDoks.TabIndex = 16;
			// 
			// cmbBereich
			// 
			this.tableLayoutPanelMain.SetColumnSpan(this.cmbBereich, 3);
			this.cmbBereich.DisplayMember = null;
			this.cmbBereich.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbBereich.Location = new System.Drawing.Point(160, 186);
			this.cmbBereich.Margin = new System.Windows.Forms.Padding(0);
			this.cmbBereich.MinimumSize = new System.Drawing.Size(50, 21);
			this.cmbBereich.Name = "cmbBereich";
			this.cmbBereich.OwnerWorkItem = null;
			this.cmbBereich.SelectedItem = null;
			this.cmbBereich.SelectedRow = null;
			this.cmbBereich.SelectedValue = null;
			this.cmbBereich.Size = new System.Drawing.Size(390, 21);
			this.cmbBereich.TabIndex = 17;
			this.cmbBereich.ValueMember = null;
			this.cmbBereich.SelectedValueChanged += new System.EventHandler(this.CmbBereichSelectedValueChanged);
			// 
			// cmbOrdner
			// 
			this.tableLayoutPanelMain.SetColumnSpan(this.cmbOrdner, 3);
			this.cmbOrdner.DisplayMember = null;
			this.cmbOrdner.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbOrdner.Location = new System.Drawing.Point(160, 219);
			this.cmbOrdner.Margin = new System.Windows.Forms.Padding(0);
			this.cmbOrdner.MinimumSize = new System.Drawing.Size(50, 21);
			this.cmbOrdner.Name = "cmbOrdner";
			this.cmbOrdner.OwnerWorkItem = null;
			this.cmbOrdner.SelectedItem = null;
			this.cmbOrdner.SelectedRow = null;
			this.cmbOrdner.SelectedValue = null;
			this.cmbOrdner.Size = new System.Drawing.Size(390, 21);
			this.cmbOrdner.TabIndex = 18;
			this.cmbOrdner.ValueMember = null;
			this.cmbOrdner.SelectedValueChanged += new System.EventHandler(this.CmbOrdnerSelectedValueChanged);
			// 
			// cmbRegister
			// 
			this.tableLayoutPanelMain.SetColumnSpan(this.cmbRegister, 3);
			this.cmbRegister.DisplayMember = null;
			this.cmbRegister.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbRegister.Location = new System.Drawing.Point(160, 252);
			this.cmbRegister.Margin = new System.Windows.Forms.Padding(0);
			this.cmbRegister.MinimumSize = new System.Drawing.Size(50, 21);
			this.cmbRegister.Name = "cmbRegister";
			this.cmbRegister.OwnerWorkItem = null;
			this.cmbRegister.SelectedItem = null;
			this.cmbRegister.SelectedRow = null;
			this.cmbRegister.SelectedValue = null;
			this.cmbRegister.Size = new System.Drawing.Size(390, 21);
			this.cmbRegister.TabIndex = 19;
			this.cmbRegister.ValueMember = null;
			this.cmbRegister.SelectedValueChanged += new System.EventHandler(this.CmbRegisterSelectedValueChanged);
			// 
			// helpButton
			// 
			this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.helpButton.BackColor = System.Drawing.Color.Transparent;
			this.helpButton.HelpManager = null;
			this.helpButton.Image = ((System.Drawing.Image)(resources.GetObject("helpButton.Image")));
			this.helpButton.Location = new System.Drawing.Point(10, 285);
			this.helpButton.Margin = new System.Windows.Forms.Padding(0);
			this.helpButton.Name = "helpButton";
			this.helpButton.Size = new System.Drawing.Size(24, 23);
			this.helpButton.TabIndex = 20;
			this.helpButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.helpButton.UseVisualStyleBackColor = false;
			this.helpButton.Click += new System.EventHandler(this.HelpButtonClick);
			// 
			// AblagestrukturDeleteView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
			this.Controls.Add(this.tableLayoutPanelMain);
			this.Name = "AblagestrukturDeleteView";
			this.Size = new System.Drawing.Size(562, 319);
			this.tableLayoutPanelMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
