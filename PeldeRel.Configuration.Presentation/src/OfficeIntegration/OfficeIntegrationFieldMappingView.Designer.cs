namespace PeldeRel.Configuration.Presentation.OfficeIntegration
{
    partial class OfficeIntegrationFieldMappingView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OfficeIntegrationFieldMappingView));
            this.extendedTableLayoutPanel1 = new Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel();
            this.grdFieldMapping = new Torderel.Framework.Windows.Controls.ExtendedGrid();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.helpButton1 = new Torderel.Framework.Windows.Controls.HelpButton();
            this.lnkFieldAssignmentAdd = new Torderel.Framework.Windows.Controls.ExtendedLinkLabel();
            this.deckWorkspaceSearchFields = new Torderel.Framework.Windows.Forms.DeckWorkspace();
            this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
            this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.extendedTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // extendedTableLayoutPanel1
            // 
            this.extendedTableLayoutPanel1.ColumnCount = 7;
            this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.extendedTableLayoutPanel1.Controls.Add(this.grdFieldMapping, 1, 5);
            this.extendedTableLayoutPanel1.Controls.Add(this.btnOk, 3, 7);
            this.extendedTableLayoutPanel1.Controls.Add(this.btnCancel, 5, 7);
            this.extendedTableLayoutPanel1.Controls.Add(this.helpButton1, 1, 7);
            this.extendedTableLayoutPanel1.Controls.Add(this.lnkFieldAssignmentAdd, 1, 3);
            this.extendedTableLayoutPanel1.Controls.Add(this.deckWorkspaceSearchFields, 1, 1);
            this.extendedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.extendedTableLayoutPanel1.Name = "extendedTableLayoutPanel1";
            this.extendedTableLayoutPanel1.RowCount = 9;
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.extendedTableLayoutPanel1.Size = new System.Drawing.Size(613, 594);
            this.extendedTableLayoutPanel1.TabIndex = 0;
            // 
            // grdFieldMapping
            // 
            this.grdFieldMapping.ActiveCell = null;
            this.grdFieldMapping.ActiveRow = null;
            this.grdFieldMapping.AddNewRowAreaFastEntry = Torderel.Framework.Windows.Controls.AddNewRowArea.None;
            this.grdFieldMapping.AlphaNumericComparisonMode = Torderel.Framework.Windows.Controls.AlphaNumericComparisonMode.Default;
            this.grdFieldMapping.BodyContextMenuKey = null;
            this.grdFieldMapping.CalcFrequency = Torderel.Framework.Windows.Controls.CalcFrequency.Asynchronous;
            this.extendedTableLayoutPanel1.SetColumnSpan(this.grdFieldMapping, 5);
            this.grdFieldMapping.CommandBarHost = null;
            this.grdFieldMapping.DefaultSettings = null;
            this.grdFieldMapping.DefaultSettingsContextKey = null;
            this.grdFieldMapping.DeferredCalculationsEnabled = false;
            this.grdFieldMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdFieldMapping.GotoSearchStrategy = null;
            this.grdFieldMapping.GridSettingsChanged = false;
            this.grdFieldMapping.GroupByRowContextMenuKey = null;
            this.grdFieldMapping.HeaderContextMenuKey = null;
            this.grdFieldMapping.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
            this.grdFieldMapping.Key = null;
            this.grdFieldMapping.Location = new System.Drawing.Point(10, 105);
            this.grdFieldMapping.Margin = new System.Windows.Forms.Padding(0);
            this.grdFieldMapping.Name = "grdFieldMapping";
            this.grdFieldMapping.NoDataPrompt = "Keine Daten vorhanden";
            this.grdFieldMapping.OwnerWorkItem = null;
            this.grdFieldMapping.PrintTorderelIcon = false;
            this.grdFieldMapping.PrintFooter = false;
            this.grdFieldMapping.PrintHeader = false;
            this.grdFieldMapping.PrintOrientationLandscape = false;
            this.grdFieldMapping.ReadOnly = false;
            this.grdFieldMapping.ResetColumnCaption = true;
            this.grdFieldMapping.RowHeadersVisible = true;
            this.grdFieldMapping.SelectedValue = null;
            this.grdFieldMapping.SelectionMode = Torderel.Framework.Windows.Controls.GridSelectionMode.Single;
            this.grdFieldMapping.SimpleSearchProvider = null;
            this.grdFieldMapping.Size = new System.Drawing.Size(593, 439);
            this.grdFieldMapping.TabIndex = 0;
            this.grdFieldMapping.UniversalLayoutGridSettings = null;
            this.grdFieldMapping.UniversalLayoutGridSettingsContext = null;
            this.grdFieldMapping.UseCalcManager = false;
            this.grdFieldMapping.UseDefaultColors = true;
            this.grdFieldMapping.ValueMember = null;
            this.grdFieldMapping.KeyDown += new System.EventHandler<System.Windows.Forms.KeyEventArgs>(this.grdFieldMapping_KeyDown);
            this.grdFieldMapping.RowAdded += new System.EventHandler<Torderel.Framework.Windows.Controls.RowEventArgs>(this.GrdFieldMapping_RowAdded);
            this.grdFieldMapping.CellUpdating += new System.EventHandler<Torderel.Framework.Windows.Controls.CellUpdatingEventArgs>(this.grdFieldMapping_CellUpdating);
            this.grdFieldMapping.InitializeLayout += new System.EventHandler<System.EventArgs>(this.grdFieldAssignment_InitializeLayout);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(438, 554);
            this.btnOk.Margin = new System.Windows.Forms.Padding(0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(528, 554);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // helpButton1
            // 
            this.helpButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpButton1.BackColor = System.Drawing.Color.Transparent;
            this.helpButton1.HelpManager = null;
            this.helpButton1.Image = ((System.Drawing.Image)(resources.GetObject("helpButton1.Image")));
            this.helpButton1.Location = new System.Drawing.Point(10, 554);
            this.helpButton1.Margin = new System.Windows.Forms.Padding(0);
            this.helpButton1.Name = "helpButton1";
            this.helpButton1.Size = new System.Drawing.Size(25, 25);
            this.helpButton1.TabIndex = 3;
            this.helpButton1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.helpButton1.UseVisualStyleBackColor = false;
            // 
            // lnkFieldAssignmentAdd
            // 
            this.extendedTableLayoutPanel1.SetColumnSpan(this.lnkFieldAssignmentAdd, 2);
            this.lnkFieldAssignmentAdd.DefaultImageType = Torderel.Framework.Windows.Controls.DefaultImageType.Add;
            this.lnkFieldAssignmentAdd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lnkFieldAssignmentAdd.HintContent = null;
            this.lnkFieldAssignmentAdd.Location = new System.Drawing.Point(13, 73);
            this.lnkFieldAssignmentAdd.Name = "lnkFieldAssignmentAdd";
            this.lnkFieldAssignmentAdd.Size = new System.Drawing.Size(417, 19);
            this.lnkFieldAssignmentAdd.TabIndex = 5;
            this.lnkFieldAssignmentAdd.TextContent = "Feldzuordnung anlegen";
            this.lnkFieldAssignmentAdd.TextContentFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkFieldAssignmentAdd.TextContentForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lnkFieldAssignmentAdd.TextContentHoverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lnkFieldAssignmentAdd.UseDefaultImageContent = true;
            this.lnkFieldAssignmentAdd.LinkClicked += new System.EventHandler(this.lnkFieldAssignmentAdd_LinkClicked);
            // 
            // deckWorkspaceSearchFields
            // 
            this.extendedTableLayoutPanel1.SetColumnSpan(this.deckWorkspaceSearchFields, 5);
            this.deckWorkspaceSearchFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deckWorkspaceSearchFields.Location = new System.Drawing.Point(13, 13);
            this.deckWorkspaceSearchFields.Name = "deckWorkspaceSearchFields";
            this.deckWorkspaceSearchFields.Size = new System.Drawing.Size(587, 44);
            this.deckWorkspaceSearchFields.TabIndex = 6;
            this.deckWorkspaceSearchFields.TabStop = false;
            this.deckWorkspaceSearchFields.Text = "deckWorkspace1";
            this.deckWorkspaceSearchFields.WorkItem = null;
            this.deckWorkspaceSearchFields.WorkspaceManager = null;
            // 
            // windowSmartPartInfo
            // 
            this.windowSmartPartInfo.AcceptButton = null;
            this.windowSmartPartInfo.BorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.windowSmartPartInfo.CancelButton = null;
            this.windowSmartPartInfo.Description = "";
            this.windowSmartPartInfo.MinimizeBox = false;
            this.windowSmartPartInfo.Modal = true;
            this.windowSmartPartInfo.ShowIcon = false;
            this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.windowSmartPartInfo.Title = "Feldzuordnungen";
            // 
            // infoProvider
            // 
            this.infoProvider.Items.Add(this.windowSmartPartInfo);
            // 
            // OfficeIntegrationFieldMappingView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
            this.Controls.Add(this.extendedTableLayoutPanel1);
            this.Name = "OfficeIntegrationFieldMappingView";
            this.Size = new System.Drawing.Size(613, 594);
            this.extendedTableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel extendedTableLayoutPanel1;
        private Torderel.Framework.Windows.Controls.ExtendedGrid grdFieldMapping;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private Torderel.Framework.Windows.Controls.HelpButton helpButton1;
        private Torderel.Framework.Windows.Controls.ExtendedLinkLabel lnkFieldAssignmentAdd;
        private Torderel.Framework.Windows.Forms.DeckWorkspace deckWorkspaceSearchFields;
    }
}
