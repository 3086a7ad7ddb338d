namespace PeldeRel.Configuration.Presentation.OfficeIntegration
{
    partial class OfficeIntegrationStandardQueryTabView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox grpQueryMask;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private Torderel.Framework.Windows.Controls.ExtendedComboBox cmbQueryMask;
        private Torderel.Framework.Windows.Controls.ExtendedComboBox cmbDefinition;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Torderel.Framework.Windows.Controls.ExtendedLinkLabel lnkAddProfile;
        private Torderel.Framework.Windows.Controls.ExtendedGrid grdProfilesQuery;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel2;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel3;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox txtProfileName;
        private Torderel.Framework.Windows.Controls.ExtenderProviders.MarkerProvider markerProvider1;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox grpOthers;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Button btnUserAccess;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ImageList imageList1;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OfficeIntegrationStandardQueryTabView));
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.grpOthers = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.btnUserAccess = new System.Windows.Forms.Button();
            this.grpQueryMask = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.extendedLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.cmbQueryMask = new Torderel.Framework.Windows.Controls.ExtendedComboBox();
            this.cmbDefinition = new Torderel.Framework.Windows.Controls.ExtendedComboBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.extendedLabel3 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.txtProfileName = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lnkAddProfile = new Torderel.Framework.Windows.Controls.ExtendedLinkLabel();
            this.grdProfilesQuery = new Torderel.Framework.Windows.Controls.ExtendedGrid();
            this.markerProvider1 = new Torderel.Framework.Windows.Controls.ExtenderProviders.MarkerProvider();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel2.SuspendLayout();
            this.grpOthers.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.grpQueryMask.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.grpOthers, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.grpQueryMask, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(10, 160);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(632, 272);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // grpOthers
            // 
            this.grpOthers.Controls.Add(this.tableLayoutPanel6);
            this.grpOthers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpOthers.Location = new System.Drawing.Point(0, 100);
            this.grpOthers.Margin = new System.Windows.Forms.Padding(0);
            this.grpOthers.Name = "grpOthers";
            this.grpOthers.Size = new System.Drawing.Size(311, 172);
            this.grpOthers.TabIndex = 5;
            this.grpOthers.Text = "Sonstiges";
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 3;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 173F));
            this.tableLayoutPanel6.Controls.Add(this.btnUserAccess, 1, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(0, 13);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 2;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(311, 159);
            this.tableLayoutPanel6.TabIndex = 0;
            // 
            // btnUserAccess
            // 
            this.btnUserAccess.Location = new System.Drawing.Point(8, 3);
            this.btnUserAccess.Name = "btnUserAccess";
            this.markerProvider1.SetNoteLinkText(this.btnUserAccess, "");
            this.markerProvider1.SetNoteText(this.btnUserAccess, "");
            this.btnUserAccess.Size = new System.Drawing.Size(120, 23);
            this.btnUserAccess.TabIndex = 2;
            this.btnUserAccess.Text = "Benutzerzugriff";
            this.btnUserAccess.UseVisualStyleBackColor = true;
            // 
            // grpQueryMask
            // 
            this.grpQueryMask.Controls.Add(this.tableLayoutPanel3);
            this.grpQueryMask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpQueryMask.Location = new System.Drawing.Point(0, 25);
            this.grpQueryMask.Margin = new System.Windows.Forms.Padding(0);
            this.grpQueryMask.Name = "grpQueryMask";
            this.grpQueryMask.Size = new System.Drawing.Size(311, 75);
            this.grpQueryMask.TabIndex = 1;
            this.grpQueryMask.Text = "Abfragemaske";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.extendedLabel2, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.extendedLabel1, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.cmbQueryMask, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.cmbDefinition, 2, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 13);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(311, 62);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // extendedLabel2
            // 
            this.extendedLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel2.Location = new System.Drawing.Point(5, 30);
            this.extendedLabel2.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel2.Name = "extendedLabel2";
            this.extendedLabel2.Size = new System.Drawing.Size(105, 32);
            this.extendedLabel2.TabIndex = 3;
            this.extendedLabel2.Text = "Abfragemaske:";
            this.extendedLabel2.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel1
            // 
            this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel1.Location = new System.Drawing.Point(5, 0);
            this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel1.Name = "extendedLabel1";
            this.extendedLabel1.Size = new System.Drawing.Size(105, 30);
            this.extendedLabel1.TabIndex = 2;
            this.extendedLabel1.Text = "Definition:";
            this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // cmbQueryMask
            // 
            this.cmbQueryMask.Caption = "Abfragemaske:";
            this.cmbQueryMask.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.cmbQueryMask.Location = new System.Drawing.Point(113, 33);
            this.markerProvider1.SetMandatory(this.cmbQueryMask, true);
            this.cmbQueryMask.Name = "cmbQueryMask";
            this.markerProvider1.SetNoteLinkText(this.cmbQueryMask, "");
            this.markerProvider1.SetNoteText(this.cmbQueryMask, "");
            this.cmbQueryMask.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.cmbQueryMask.Size = new System.Drawing.Size(180, 23);
            this.cmbQueryMask.TabIndex = 1;
            // 
            // cmbDefinition
            // 
            this.cmbDefinition.Caption = "Definition:";
            this.cmbDefinition.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Top;
            this.cmbDefinition.Location = new System.Drawing.Point(113, 3);
            this.markerProvider1.SetMandatory(this.cmbDefinition, true);
            this.cmbDefinition.Name = "cmbDefinition";
            this.markerProvider1.SetNoteLinkText(this.cmbDefinition, "");
            this.markerProvider1.SetNoteText(this.cmbDefinition, "");
            this.cmbDefinition.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.cmbDefinition.Size = new System.Drawing.Size(180, 23);
            this.cmbDefinition.TabIndex = 0;
            this.cmbDefinition.SelectedValueChanged += new System.EventHandler(this.cmbDefinition_SelectedValueChanged);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.extendedLabel3, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.txtProfileName, 1, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(311, 25);
            this.tableLayoutPanel4.TabIndex = 3;
            // 
            // extendedLabel3
            // 
            this.extendedLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel3.Location = new System.Drawing.Point(0, 0);
            this.extendedLabel3.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel3.Name = "extendedLabel3";
            this.extendedLabel3.Size = new System.Drawing.Size(90, 25);
            this.extendedLabel3.TabIndex = 0;
            this.extendedLabel3.Text = "Profilname:";
            this.extendedLabel3.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // txtProfileName
            // 
            this.txtProfileName.Caption = "";
            this.txtProfileName.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.txtProfileName.Location = new System.Drawing.Point(113, 3);
            this.markerProvider1.SetMandatory(this.txtProfileName, true);
            this.txtProfileName.Name = "txtProfileName";
            this.markerProvider1.SetNoteLinkText(this.txtProfileName, "");
            this.markerProvider1.SetNoteText(this.txtProfileName, "");
            this.txtProfileName.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.txtProfileName.Size = new System.Drawing.Size(180, 22);
            this.txtProfileName.TabIndex = 1;
            this.txtProfileName.Leave += new System.EventHandler(this.txtProfileName_Leave);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Controls.Add(this.lnkAddProfile, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.grdProfilesQuery, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 135F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(652, 432);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // lnkAddProfile
            // 
            this.lnkAddProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lnkAddProfile.DefaultImageType = Torderel.Framework.Windows.Controls.DefaultImageType.Add;
            this.lnkAddProfile.HintContent = null;
            this.lnkAddProfile.Location = new System.Drawing.Point(10, 6);
            this.lnkAddProfile.Margin = new System.Windows.Forms.Padding(0);
            this.lnkAddProfile.Name = "lnkAddProfile";
            this.lnkAddProfile.Size = new System.Drawing.Size(108, 19);
            this.lnkAddProfile.TabIndex = 0;
            this.lnkAddProfile.TextContent = "Profil anlegen";
            this.lnkAddProfile.TextContentFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkAddProfile.TextContentForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lnkAddProfile.TextContentHoverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lnkAddProfile.UseDefaultImageContent = true;
            // 
            // grdProfilesQuery
            // 
            this.grdProfilesQuery.ActiveCell = null;
            this.grdProfilesQuery.ActiveRow = null;
            this.grdProfilesQuery.AlphaNumericComparisonMode = Torderel.Framework.Windows.Controls.AlphaNumericComparisonMode.Default;
            this.grdProfilesQuery.BodyContextMenuKey = null;
            this.grdProfilesQuery.CalcFrequency = Torderel.Framework.Windows.Controls.CalcFrequency.Asynchronous;
            this.grdProfilesQuery.CommandBarHost = null;
            this.grdProfilesQuery.DefaultSettings = null;
            this.grdProfilesQuery.DefaultSettingsContextKey = null;
            this.grdProfilesQuery.DeferredCalculationsEnabled = false;
            this.grdProfilesQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdProfilesQuery.GotoSearchStrategy = null;
            this.grdProfilesQuery.GridSettingsChanged = false;
            this.grdProfilesQuery.GroupByRowContextMenuKey = null;
            this.grdProfilesQuery.HeaderContextMenuKey = null;
            this.grdProfilesQuery.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
            this.grdProfilesQuery.Key = null;
            this.grdProfilesQuery.Location = new System.Drawing.Point(13, 28);
            this.grdProfilesQuery.Name = "grdProfilesQuery";
            this.grdProfilesQuery.NoDataPrompt = "Keine Daten vorhanden";
            this.grdProfilesQuery.OwnerWorkItem = null;
            this.grdProfilesQuery.PrintTorderelIcon = false;
            this.grdProfilesQuery.PrintFooter = false;
            this.grdProfilesQuery.PrintHeader = false;
            this.grdProfilesQuery.PrintOrientationLandscape = false;
            this.grdProfilesQuery.ResetColumnCaption = true;
            this.grdProfilesQuery.SelectedValue = null;
            this.grdProfilesQuery.SimpleSearchProvider = null;
            this.grdProfilesQuery.SingleBand = true;
            this.grdProfilesQuery.Size = new System.Drawing.Size(626, 129);
            this.grdProfilesQuery.TabIndex = 1;
            this.grdProfilesQuery.UniversalLayoutGridSettings = null;
            this.grdProfilesQuery.UniversalLayoutGridSettingsContext = null;
            this.grdProfilesQuery.UseCalcManager = false;
            this.grdProfilesQuery.UseDefaultColors = true;
            this.grdProfilesQuery.ValueMember = null;
            this.grdProfilesQuery.SelectionChanged += new System.EventHandler<Torderel.Framework.Windows.Controls.SelectionChangedEventArgs>(this.grdProfilesQuery_SelectionChanged);
            // 
            // markerProvider1
            // 
            this.markerProvider1.LegacyFieldColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.markerProvider1.NoteFieldColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            this.errorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider1.Icon")));
            this.errorProvider1.RightToLeft = true;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "FI_Fehler_16x16.png");
            // 
            // OfficeIntegrationStandardQueryTabView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "OfficeIntegrationStandardQueryTabView";
            this.Size = new System.Drawing.Size(652, 432);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.grpOthers.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.grpQueryMask.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
