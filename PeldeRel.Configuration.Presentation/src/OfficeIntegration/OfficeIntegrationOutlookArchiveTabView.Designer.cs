namespace PeldeRel.Configuration.Presentation.OfficeIntegration
{
    partial class OfficeIntegrationOutlookArchiveTabView
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OfficeIntegrationOutlookArchiveTabView));
            this.txtProfileName = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.extendedLabel3 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.cmbIndexMask = new Torderel.Framework.Windows.Controls.ExtendedComboBox();
            this.cmbDefinition = new Torderel.Framework.Windows.Controls.ExtendedComboBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.grpIndexMask = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.chkArchiveHideIndexMask = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.cmbArchiveMailWorkflowType = new Torderel.Framework.Windows.Controls.ExtendedComboBox();
            this.grpArchive = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.chkAttachmentSelection = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.chkAttachmentsOnlyFiles = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.cmbFileTypes = new Torderel.Framework.Windows.Controls.ExtendedComboBox();
            this.grdAttachmentsList = new Torderel.Framework.Windows.Controls.ExtendedGrid();
            this.grpRevision = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.btnFieldClassification = new System.Windows.Forms.Button();
            this.btnUserAccess = new System.Windows.Forms.Button();
            this.grpOthers = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.chkBySuccessDelete = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.chkBulkMode = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lnkAddProfile = new Torderel.Framework.Windows.Controls.ExtendedLinkLabel();
            this.grdProfilesArchive = new Torderel.Framework.Windows.Controls.ExtendedGrid();
            this.markerProvider1 = new Torderel.Framework.Windows.Controls.ExtenderProviders.MarkerProvider();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel7.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.grpIndexMask.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.grpArchive.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.grpRevision.SuspendLayout();
            this.grpOthers.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtProfileName
            // 
            this.txtProfileName.Caption = "";
            this.txtProfileName.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.None;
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
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 2;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.Controls.Add(this.extendedLabel3, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.txtProfileName, 1, 0);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel7.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(311, 25);
            this.tableLayoutPanel7.TabIndex = 5;
            // 
            // extendedLabel3
            // 
            this.extendedLabel3.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel3.Location = new System.Drawing.Point(0, 0);
            this.extendedLabel3.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel3.Name = "extendedLabel3";
            this.extendedLabel3.Size = new System.Drawing.Size(90, 25);
            this.extendedLabel3.TabIndex = 0;
            this.extendedLabel3.Text = "Profilname:";
            this.extendedLabel3.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel2
            // 
            this.extendedLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel2.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel2.Location = new System.Drawing.Point(5, 30);
            this.extendedLabel2.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel2.Name = "extendedLabel2";
            this.extendedLabel2.Size = new System.Drawing.Size(105, 32);
            this.extendedLabel2.TabIndex = 3;
            this.extendedLabel2.Text = "Indexmaske:";
            this.extendedLabel2.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel1
            // 
            this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel1.Location = new System.Drawing.Point(5, 0);
            this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel1.Name = "extendedLabel1";
            this.extendedLabel1.Size = new System.Drawing.Size(105, 30);
            this.extendedLabel1.TabIndex = 2;
            this.extendedLabel1.Text = "Definition:";
            this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // cmbIndexMask
            // 
            this.cmbIndexMask.Caption = "Indexmaske:";
            this.cmbIndexMask.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.None;
            this.cmbIndexMask.Location = new System.Drawing.Point(113, 33);
            this.markerProvider1.SetMandatory(this.cmbIndexMask, true);
            this.cmbIndexMask.Name = "cmbIndexMask";
            this.markerProvider1.SetNoteLinkText(this.cmbIndexMask, "");
            this.markerProvider1.SetNoteText(this.cmbIndexMask, "");
            this.cmbIndexMask.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.cmbIndexMask.Size = new System.Drawing.Size(180, 23);
            this.cmbIndexMask.TabIndex = 1;
            // 
            // cmbDefinition
            // 
            this.cmbDefinition.Caption = "Definition:";
            this.cmbDefinition.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.None;
            this.cmbDefinition.Location = new System.Drawing.Point(113, 3);
            this.markerProvider1.SetMandatory(this.cmbDefinition, true);
            this.cmbDefinition.Name = "cmbDefinition";
            this.markerProvider1.SetNoteLinkText(this.cmbDefinition, "");
            this.markerProvider1.SetNoteText(this.cmbDefinition, "");
            this.cmbDefinition.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.cmbDefinition.Size = new System.Drawing.Size(180, 23);
            this.cmbDefinition.TabIndex = 0;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.extendedLabel2, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.extendedLabel1, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.cmbIndexMask, 2, 1);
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
            // grpIndexMask
            // 
            this.grpIndexMask.Controls.Add(this.tableLayoutPanel3);
            this.grpIndexMask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpIndexMask.Location = new System.Drawing.Point(0, 25);
            this.grpIndexMask.Margin = new System.Windows.Forms.Padding(0);
            this.grpIndexMask.Name = "grpIndexMask";
            this.grpIndexMask.Size = new System.Drawing.Size(311, 75);
            this.grpIndexMask.TabIndex = 1;
            this.grpIndexMask.Text = "Indexmaske";
            // 
            // chkArchiveHideIndexMask
            // 
            this.chkArchiveHideIndexMask.AutoSize = true;
            this.chkArchiveHideIndexMask.Location = new System.Drawing.Point(8, 28);
            this.chkArchiveHideIndexMask.Name = "chkArchiveHideIndexMask";
            this.chkArchiveHideIndexMask.Size = new System.Drawing.Size(134, 17);
            this.chkArchiveHideIndexMask.TabIndex = 0;
            this.chkArchiveHideIndexMask.Text = "Indexmaske verbergen";
            this.chkArchiveHideIndexMask.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.cmbArchiveMailWorkflowType, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.chkArchiveHideIndexMask, 1, 1);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 13);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(311, 47);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // cmbArchiveMailWorkflowType
            // 
            this.cmbArchiveMailWorkflowType.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.None;
            this.cmbArchiveMailWorkflowType.Location = new System.Drawing.Point(8, 3);
            this.cmbArchiveMailWorkflowType.Name = "cmbArchiveMailWorkflowType";
            this.markerProvider1.SetNoteLinkText(this.cmbArchiveMailWorkflowType, "");
            this.markerProvider1.SetNoteText(this.cmbArchiveMailWorkflowType, "");
            this.cmbArchiveMailWorkflowType.Size = new System.Drawing.Size(150, 23);
            this.cmbArchiveMailWorkflowType.TabIndex = 2;
            this.cmbArchiveMailWorkflowType.SelectedItemChanged += new System.EventHandler(this.cmbArchiveMailWorkflowType_SelectedItemChanged);
            // 
            // grpArchive
            // 
            this.grpArchive.Controls.Add(this.tableLayoutPanel4);
            this.grpArchive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpArchive.Location = new System.Drawing.Point(0, 100);
            this.grpArchive.Margin = new System.Windows.Forms.Padding(0);
            this.grpArchive.Name = "grpArchive";
            this.grpArchive.Size = new System.Drawing.Size(311, 60);
            this.grpArchive.TabIndex = 2;
            this.grpArchive.Text = "Archivierung";
            // 
            // chkAttachmentSelection
            // 
            this.chkAttachmentSelection.AutoSize = true;
            this.chkAttachmentSelection.Location = new System.Drawing.Point(8, 3);
            this.chkAttachmentSelection.Name = "chkAttachmentSelection";
            this.chkAttachmentSelection.Size = new System.Drawing.Size(110, 17);
            this.chkAttachmentSelection.TabIndex = 0;
            this.chkAttachmentSelection.Text = "Auswahl zulassen";
            this.chkAttachmentSelection.UseVisualStyleBackColor = true;
            // 
            // chkAttachmentsOnlyFiles
            // 
            this.chkAttachmentsOnlyFiles.AutoSize = true;
            this.chkAttachmentsOnlyFiles.Location = new System.Drawing.Point(8, 28);
            this.chkAttachmentsOnlyFiles.Name = "chkAttachmentsOnlyFiles";
            this.chkAttachmentsOnlyFiles.Size = new System.Drawing.Size(173, 17);
            this.chkAttachmentsOnlyFiles.TabIndex = 0;
            this.chkAttachmentsOnlyFiles.Text = "Nur 'Outlook-Anlagen' zulassen";
            this.chkAttachmentsOnlyFiles.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.cmbFileTypes, 1, 2);
            this.tableLayoutPanel5.Controls.Add(this.chkAttachmentSelection, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.chkAttachmentsOnlyFiles, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.grdAttachmentsList, 1, 3);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 13);
            this.tableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 4;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(311, 254);
            this.tableLayoutPanel5.TabIndex = 0;
            // 
            // cmbFileTypes
            // 
            this.cmbFileTypes.Caption = "Dateitypen:";
            this.cmbFileTypes.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.cmbFileTypes.CaptionWidth = 61;
            this.cmbFileTypes.Location = new System.Drawing.Point(8, 53);
            this.cmbFileTypes.Name = "cmbFileTypes";
            this.markerProvider1.SetNoteLinkText(this.cmbFileTypes, "");
            this.markerProvider1.SetNoteText(this.cmbFileTypes, "");
            this.cmbFileTypes.Size = new System.Drawing.Size(238, 23);
            this.cmbFileTypes.TabIndex = 2;
            this.cmbFileTypes.SelectedItemChanged += new System.EventHandler(this.cmbFileTypes_SelectedItemChanged);
            // 
            // grdAttachmentsList
            // 
            this.grdAttachmentsList.ActiveCell = null;
            this.grdAttachmentsList.ActiveRow = null;
            this.grdAttachmentsList.AlphaNumericComparisonMode = Torderel.Framework.Windows.Controls.AlphaNumericComparisonMode.None;
            this.grdAttachmentsList.BodyContextMenuKey = null;
            this.grdAttachmentsList.CalcFrequency = Torderel.Framework.Windows.Controls.CalcFrequency.Immediate;
            this.grdAttachmentsList.CommandBarHost = null;
            this.grdAttachmentsList.DefaultSettings = null;
            this.grdAttachmentsList.DefaultSettingsContextKey = null;
            this.grdAttachmentsList.DeferredCalculationsEnabled = false;
            this.grdAttachmentsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdAttachmentsList.GotoSearchStrategy = null;
            this.grdAttachmentsList.GridMode = Torderel.Framework.Windows.Controls.GridMode.Edit;
            this.grdAttachmentsList.GridSettingsChanged = false;
            this.grdAttachmentsList.GroupByRowContextMenuKey = null;
            this.grdAttachmentsList.HeaderContextMenuKey = null;
            this.grdAttachmentsList.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
            this.grdAttachmentsList.Key = null;
            this.grdAttachmentsList.Location = new System.Drawing.Point(8, 78);
            this.grdAttachmentsList.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.grdAttachmentsList.MaximumSize = new System.Drawing.Size(0, 138);
            this.grdAttachmentsList.Name = "grdAttachmentsList";
            this.grdAttachmentsList.NoDataPrompt = "";
            this.grdAttachmentsList.OwnerWorkItem = null;
            this.grdAttachmentsList.PrintTorderelIcon = false;
            this.grdAttachmentsList.PrintFooter = false;
            this.grdAttachmentsList.PrintHeader = false;
            this.grdAttachmentsList.PrintOrientationLandscape = false;
            this.grdAttachmentsList.ReadOnly = false;
            this.grdAttachmentsList.ResetColumnCaption = true;
            this.grdAttachmentsList.RowHeadersVisible = true;
            this.grdAttachmentsList.SelectedValue = null;
            this.grdAttachmentsList.SelectionMode = Torderel.Framework.Windows.Controls.GridSelectionMode.Single;
            this.grdAttachmentsList.ShowNoDataPrompt = false;
            this.grdAttachmentsList.SimpleSearchProvider = null;
            this.grdAttachmentsList.Size = new System.Drawing.Size(300, 138);
            this.grdAttachmentsList.TabIndex = 1;
            this.grdAttachmentsList.UniversalLayoutGridSettings = null;
            this.grdAttachmentsList.UniversalLayoutGridSettingsContext = null;
            this.grdAttachmentsList.UseCalcManager = false;
            this.grdAttachmentsList.UseDefaultColors = true;
            this.grdAttachmentsList.ValueMember = null;
            this.grdAttachmentsList.KeyDown += new System.EventHandler<System.Windows.Forms.KeyEventArgs>(this.grdAttachmentsList_KeyDown);
            this.grdAttachmentsList.Enter += new System.EventHandler(this.grdAttachmentsList_Enter);
            this.grdAttachmentsList.Leave += new System.EventHandler(this.grdAttachmentsList_Leave);
            // 
            // grpRevision
            // 
            this.grpRevision.Controls.Add(this.tableLayoutPanel5);
            this.grpRevision.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpRevision.Location = new System.Drawing.Point(321, 25);
            this.grpRevision.Margin = new System.Windows.Forms.Padding(0);
            this.grpRevision.Name = "grpRevision";
            this.tableLayoutPanel2.SetRowSpan(this.grpRevision, 3);
            this.grpRevision.Size = new System.Drawing.Size(311, 267);
            this.grpRevision.TabIndex = 3;
            this.grpRevision.Text = "Anhänge";
            // 
            // btnFieldClassification
            // 
            this.btnFieldClassification.Location = new System.Drawing.Point(148, 49);
            this.btnFieldClassification.Name = "btnFieldClassification";
            this.markerProvider1.SetNoteLinkText(this.btnFieldClassification, "");
            this.markerProvider1.SetNoteText(this.btnFieldClassification, "");
            this.btnFieldClassification.Size = new System.Drawing.Size(120, 23);
            this.btnFieldClassification.TabIndex = 1;
            this.btnFieldClassification.Text = "Feldzuordnungen";
            this.btnFieldClassification.UseVisualStyleBackColor = true;
            // 
            // btnUserAccess
            // 
            this.btnUserAccess.Location = new System.Drawing.Point(8, 49);
            this.btnUserAccess.Name = "btnUserAccess";
            this.markerProvider1.SetNoteLinkText(this.btnUserAccess, "");
            this.markerProvider1.SetNoteText(this.btnUserAccess, "");
            this.btnUserAccess.Size = new System.Drawing.Size(120, 23);
            this.btnUserAccess.TabIndex = 2;
            this.btnUserAccess.Text = "Benutzerzugriff";
            this.btnUserAccess.UseVisualStyleBackColor = true;
            // 
            // grpOthers
            // 
            this.grpOthers.Controls.Add(this.tableLayoutPanel6);
            this.grpOthers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpOthers.Location = new System.Drawing.Point(0, 160);
            this.grpOthers.Margin = new System.Windows.Forms.Padding(0);
            this.grpOthers.Name = "grpOthers";
            this.grpOthers.Size = new System.Drawing.Size(311, 132);
            this.grpOthers.TabIndex = 4;
            this.grpOthers.Text = "Sonstiges";
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 3;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 173F));
            this.tableLayoutPanel6.Controls.Add(this.chkBySuccessDelete, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.btnUserAccess, 1, 2);
            this.tableLayoutPanel6.Controls.Add(this.btnFieldClassification, 2, 2);
            this.tableLayoutPanel6.Controls.Add(this.chkBulkMode, 1, 1);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(0, 13);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 3;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(311, 119);
            this.tableLayoutPanel6.TabIndex = 0;
            // 
            // chkBySuccessDelete
            // 
            this.chkBySuccessDelete.AutoSize = true;
            this.chkBySuccessDelete.Location = new System.Drawing.Point(8, 3);
            this.chkBySuccessDelete.Name = "chkBySuccessDelete";
            this.chkBySuccessDelete.Size = new System.Drawing.Size(111, 17);
            this.chkBySuccessDelete.TabIndex = 3;
            this.chkBySuccessDelete.Text = "Bei Erfolg löschen";
            this.chkBySuccessDelete.UseVisualStyleBackColor = true;
            // 
            // chkBulkMode
            // 
            this.chkBulkMode.AutoSize = true;
            this.tableLayoutPanel6.SetColumnSpan(this.chkBulkMode, 2);
            this.chkBulkMode.Location = new System.Drawing.Point(8, 26);
            this.chkBulkMode.Name = "chkBulkMode";
            this.chkBulkMode.Size = new System.Drawing.Size(134, 17);
            this.chkBulkMode.TabIndex = 4;
            this.chkBulkMode.Text = "Mails zusammenfassen";
            this.chkBulkMode.UseVisualStyleBackColor = true;
            this.chkBulkMode.CheckedChanged += new System.EventHandler(this.chkBulkMode_CheckedChanged);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.grpOthers, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.grpRevision, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.grpArchive, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.grpIndexMask, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel7, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(10, 160);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(632, 272);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Controls.Add(this.lnkAddProfile, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.grdProfilesArchive, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(652, 432);
            this.tableLayoutPanel1.TabIndex = 2;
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
            this.lnkAddProfile.TextContentForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.lnkAddProfile.TextContentHoverForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.lnkAddProfile.UseDefaultImageContent = true;
            // 
            // grdProfilesArchive
            // 
            this.grdProfilesArchive.ActiveCell = null;
            this.grdProfilesArchive.ActiveRow = null;
            this.grdProfilesArchive.AlphaNumericComparisonMode = Torderel.Framework.Windows.Controls.AlphaNumericComparisonMode.None;
            this.grdProfilesArchive.BodyContextMenuKey = null;
            this.grdProfilesArchive.CalcFrequency = Torderel.Framework.Windows.Controls.CalcFrequency.Immediate;
            this.grdProfilesArchive.CommandBarHost = null;
            this.grdProfilesArchive.DefaultSettings = null;
            this.grdProfilesArchive.DefaultSettingsContextKey = null;
            this.grdProfilesArchive.DeferredCalculationsEnabled = false;
            this.grdProfilesArchive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdProfilesArchive.GotoSearchStrategy = null;
            this.grdProfilesArchive.GridSettingsChanged = false;
            this.grdProfilesArchive.GroupByRowContextMenuKey = null;
            this.grdProfilesArchive.HeaderContextMenuKey = null;
            this.grdProfilesArchive.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
            this.grdProfilesArchive.Key = null;
            this.grdProfilesArchive.Location = new System.Drawing.Point(13, 28);
            this.grdProfilesArchive.Name = "grdProfilesArchive";
            this.grdProfilesArchive.NoDataPrompt = "Keine Daten vorhanden";
            this.grdProfilesArchive.OwnerWorkItem = null;
            this.grdProfilesArchive.PrintTorderelIcon = false;
            this.grdProfilesArchive.PrintFooter = false;
            this.grdProfilesArchive.PrintHeader = false;
            this.grdProfilesArchive.PrintOrientationLandscape = false;
            this.grdProfilesArchive.ReadOnly = false;
            this.grdProfilesArchive.ResetColumnCaption = true;
            this.grdProfilesArchive.SelectedValue = null;
            this.grdProfilesArchive.SimpleSearchProvider = null;
            this.grdProfilesArchive.SingleBand = true;
            this.grdProfilesArchive.Size = new System.Drawing.Size(626, 129);
            this.grdProfilesArchive.TabIndex = 1;
            this.grdProfilesArchive.UniversalLayoutGridSettings = null;
            this.grdProfilesArchive.UniversalLayoutGridSettingsContext = null;
            this.grdProfilesArchive.UseCalcManager = false;
            this.grdProfilesArchive.UseDefaultColors = true;
            this.grdProfilesArchive.ValueMember = null;
            this.grdProfilesArchive.SelectionChanged += new System.EventHandler<Torderel.Framework.Windows.Controls.SelectionChangedEventArgs>(this.grdProfilesArchive_SelectionChanged);
            // 
            // markerProvider1
            // 
            this.markerProvider1.LegacyFieldColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.markerProvider1.NoteFieldColor = System.Drawing.Color.FromArgb(0, 128, 0);
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            this.errorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider1.Icon")));
            this.errorProvider1.RightToLeft = true;
            // 
            // OfficeIntegrationOutlookArchiveTabView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "OfficeIntegrationOutlookArchiveTabView";
            this.Size = new System.Drawing.Size(652, 432);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.grpIndexMask.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.grpArchive.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.grpRevision.ResumeLayout(false);
            this.grpOthers.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        private Torderel.Framework.Windows.Controls.ExtendedTextBox txtProfileName;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel3;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel2;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
        private Torderel.Framework.Windows.Controls.ExtendedComboBox cmbIndexMask;
        private Torderel.Framework.Windows.Controls.ExtendedComboBox cmbDefinition;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox grpIndexMask;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkArchiveHideIndexMask;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox grpArchive;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkAttachmentSelection;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkAttachmentsOnlyFiles;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox grpRevision;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox grpOthers;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Button btnFieldClassification;
        private System.Windows.Forms.Button btnUserAccess;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkBySuccessDelete;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Torderel.Framework.Windows.Controls.ExtendedLinkLabel lnkAddProfile;
        private Torderel.Framework.Windows.Controls.ExtendedGrid grdProfilesArchive;
        private Torderel.Framework.Windows.Controls.ExtendedGrid grdAttachmentsList;
        private Torderel.Framework.Windows.Controls.ExtendedComboBox cmbFileTypes;
        private Torderel.Framework.Windows.Controls.ExtenderProviders.MarkerProvider markerProvider1;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkBulkMode;
        private Torderel.Framework.Windows.Controls.ExtendedComboBox cmbArchiveMailWorkflowType;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
