using Framework = Torderel.Framework;

namespace PeldeRel.Configuration.Presentation.Allgemein.Status
{
    partial class DokumentstatusChangesFailView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DokumentstatusChangesFailView));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.lblAbhilfeUnten = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnDrucken = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblHeader = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.lblAbhilfeOben = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.helpButton = new Torderel.Framework.Windows.Controls.HelpButton();
            this.grdGruende = new Torderel.Framework.Windows.Controls.ExtendedGrid();
            this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
            this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.smartPartInfoProvider1 = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Controls.Add(this.extendedLabel1, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblAbhilfeUnten, 3, 6);
            this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnDrucken, 3, 7);
            this.tableLayoutPanel1.Controls.Add(this.btnOK, 5, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblHeader, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblAbhilfeOben, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.helpButton, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.grdGruende, 3, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 9;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 144F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 83F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(720, 380);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // extendedLabel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.extendedLabel1, 3);
            this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel1.Location = new System.Drawing.Point(55, 95);
            this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel1.Name = "extendedLabel1";
            this.extendedLabel1.Size = new System.Drawing.Size(655, 20);
            this.extendedLabel1.TabIndex = 15;
            this.extendedLabel1.Text = "Folgende Ursachen haben die Dokumentstatus-Zuweisung verhindert:";
            // 
            // lblAbhilfeUnten
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lblAbhilfeUnten, 3);
            this.lblAbhilfeUnten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAbhilfeUnten.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lblAbhilfeUnten.Location = new System.Drawing.Point(55, 269);
            this.lblAbhilfeUnten.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.lblAbhilfeUnten.Name = "lblAbhilfeUnten";
            this.lblAbhilfeUnten.Size = new System.Drawing.Size(655, 73);
            this.lblAbhilfeUnten.TabIndex = 14;
            this.lblAbhilfeUnten.Text = resources.GetString("lblAbhilfeUnten.Text");
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::PeldeRel.Configuration.Presentation.ResourcesConfiguration.SI_Warnung_32x32;
            this.pictureBox1.Location = new System.Drawing.Point(13, 20);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(34, 47);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // btnDrucken
            // 
            this.btnDrucken.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDrucken.Location = new System.Drawing.Point(545, 342);
            this.btnDrucken.Margin = new System.Windows.Forms.Padding(0);
            this.btnDrucken.Name = "btnDrucken";
            this.btnDrucken.Size = new System.Drawing.Size(75, 23);
            this.btnDrucken.TabIndex = 4;
            this.btnDrucken.Text = "Drucken ...";
            this.btnDrucken.UseVisualStyleBackColor = true;
            this.btnDrucken.Click += new System.EventHandler(this.BtnDruckenClick);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(630, 342);
            this.btnOK.Margin = new System.Windows.Forms.Padding(0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // lblHeader
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lblHeader, 3);
            this.lblHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lblHeader.Location = new System.Drawing.Point(55, 10);
            this.lblHeader.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(655, 60);
            this.lblHeader.TabIndex = 8;
            this.lblHeader.Text = "#DMS90035\n\nDie Umbenennung des Dokumentstatus \"{0}\" konnte nicht abgeschlossen w" +
    "erden, weil der Dokumentstatus \"{1}\" {2} von {3} Dokumenten nicht zugewiesen wer" +
    "den konnte.";
            // 
            // lblAbhilfeOben
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lblAbhilfeOben, 3);
            this.lblAbhilfeOben.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAbhilfeOben.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAbhilfeOben.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lblAbhilfeOben.Location = new System.Drawing.Point(55, 75);
            this.lblAbhilfeOben.Margin = new System.Windows.Forms.Padding(0);
            this.lblAbhilfeOben.Name = "lblAbhilfeOben";
            this.lblAbhilfeOben.Size = new System.Drawing.Size(655, 20);
            this.lblAbhilfeOben.TabIndex = 8;
            this.lblAbhilfeOben.Text = "Erforderliche Nacharbeit:";
            // 
            // helpButton
            // 
            this.helpButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.helpButton.BackColor = System.Drawing.Color.Transparent;
            this.helpButton.HelpManager = null;
            this.helpButton.Image = ((System.Drawing.Image)(resources.GetObject("helpButton.Image")));
            this.helpButton.Location = new System.Drawing.Point(10, 344);
            this.helpButton.Margin = new System.Windows.Forms.Padding(0);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(24, 23);
            this.helpButton.TabIndex = 13;
            this.helpButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.helpButton.UseVisualStyleBackColor = false;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // grdGruende
            // 
            this.grdGruende.ActiveCell = null;
            this.grdGruende.ActiveRow = null;
            this.grdGruende.AlphaNumericComparisonMode = Torderel.Framework.Windows.Controls.AlphaNumericComparisonMode.None;
            this.grdGruende.BodyContextMenuKey = null;
            this.grdGruende.CalcFrequency = Torderel.Framework.Windows.Controls.CalcFrequency.Explicit;
            this.tableLayoutPanel1.SetColumnSpan(this.grdGruende, 3);
            this.grdGruende.CommandBarHost = null;
            this.grdGruende.DefaultSettings = null;
            this.grdGruende.DefaultSettingsContextKey = null;
            this.grdGruende.DeferredCalculationsEnabled = false;
            this.grdGruende.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdGruende.GotoSearchStrategy = null;
            this.grdGruende.GridSettingsChanged = false;
            this.grdGruende.GroupByRowContextMenuKey = null;
            this.grdGruende.HeaderContextMenuKey = null;
            this.grdGruende.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
            this.grdGruende.Key = null;
            this.grdGruende.Location = new System.Drawing.Point(55, 115);
            this.grdGruende.Margin = new System.Windows.Forms.Padding(0);
            this.grdGruende.Name = "grdGruende";
            this.grdGruende.NoDataPrompt = "Keine Daten vorhanden";
            this.grdGruende.OwnerWorkItem = null;
            this.grdGruende.PrintTorderelIcon = false;
            this.grdGruende.PrintFooter = false;
            this.grdGruende.PrintHeader = false;
            this.grdGruende.PrintOrientationLandscape = false;
            this.grdGruende.ResetColumnCaption = true;
            this.grdGruende.SelectedValue = null;
            this.grdGruende.SimpleSearchProvider = null;
            this.grdGruende.Size = new System.Drawing.Size(655, 144);
            this.grdGruende.TabIndex = 0;
            this.grdGruende.UniversalLayoutGridSettings = null;
            this.grdGruende.UniversalLayoutGridSettingsContext = null;
            this.grdGruende.UseCalcManager = false;
            this.grdGruende.UseDefaultColors = true;
            this.grdGruende.ValueMember = null;
            // 
            // windowSmartPartInfo
            // 
            this.windowSmartPartInfo.AcceptButton = null;
            this.windowSmartPartInfo.BorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.windowSmartPartInfo.CancelButton = null;
            this.windowSmartPartInfo.Description = "";
            this.windowSmartPartInfo.Icon = ((System.Drawing.Icon)(resources.GetObject("windowSmartPartInfo.Icon")));
            this.windowSmartPartInfo.MaximizeBox = false;
            this.windowSmartPartInfo.MinimizeBox = false;
            this.windowSmartPartInfo.Modal = true;
            this.windowSmartPartInfo.ShowIcon = false;
            this.windowSmartPartInfo.Size = new System.Drawing.Size(720, 380);
            this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.windowSmartPartInfo.Title = "Erforderliche Nacharbeit - Dokumente nicht änderbar";
            // 
            // infoProvider
            // 
            this.infoProvider.Items.Add(this.windowSmartPartInfo);
            // 
            // DokumentstatusChangesFailView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DokumentstatusChangesFailView";
            this.Size = new System.Drawing.Size(720, 380);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnDrucken;
        private System.Windows.Forms.Button btnOK;
        private Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
        private Framework.PresentationModel.SmartParts.SmartPartInfoProvider smartPartInfoProvider1;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblHeader;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblAbhilfeOben;
        private Torderel.Framework.Windows.Controls.ExtendedGrid grdGruende;
        private Framework.Windows.Controls.HelpButton helpButton;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblAbhilfeUnten;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
        private Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;
    }
}
