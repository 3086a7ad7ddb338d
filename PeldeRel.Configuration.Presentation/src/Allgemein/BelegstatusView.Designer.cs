namespace PeldeRel.Configuration.Presentation.Allgemein
{
    partial class BelegstatusView
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.gridBelegstatus = new Torderel.Framework.Windows.Controls.ExtendedGrid();
            this.lnkAddBelegstatus = new Torderel.Framework.Windows.Controls.ExtendedLinkLabel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnUpBelegstatus = new System.Windows.Forms.Button();
            this.btnDownBelegstatus = new System.Windows.Forms.Button();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.Controls.Add(this.gridBelegstatus, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.lnkAddBelegstatus, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 1, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(650, 467);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // gridBelegstatus
            // 
            this.gridBelegstatus.ActiveCell = null;
            this.gridBelegstatus.ActiveRow = null;
            this.gridBelegstatus.AlphaNumericComparisonMode = Torderel.Framework.Windows.Controls.AlphaNumericComparisonMode.None;
            this.gridBelegstatus.AutoFitStyle = Torderel.Framework.Windows.Controls.AutoFitStyle.ResizeAllColumns;
            this.gridBelegstatus.BodyContextMenuKey = null;
            this.gridBelegstatus.CalcFrequency = Torderel.Framework.Windows.Controls.CalcFrequency.Asynchronous;
            this.gridBelegstatus.CommandBarHost = null;
            this.gridBelegstatus.DefaultSettings = null;
            this.gridBelegstatus.DefaultSettingsContextKey = null;
            this.gridBelegstatus.DeferredCalculationsEnabled = false;
            this.gridBelegstatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridBelegstatus.GotoSearchStrategy = null;
            this.gridBelegstatus.GridSettingsChanged = true;
            this.gridBelegstatus.GroupByRowContextMenuKey = null;
            this.gridBelegstatus.HeaderContextMenuKey = null;
            this.gridBelegstatus.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
            this.gridBelegstatus.Key = null;
            this.gridBelegstatus.Location = new System.Drawing.Point(0, 30);
            this.gridBelegstatus.Margin = new System.Windows.Forms.Padding(0);
            this.gridBelegstatus.Name = "gridBelegstatus";
            this.gridBelegstatus.NoDataPrompt = "Keine Daten vorhanden";
            this.gridBelegstatus.OwnerWorkItem = null;
            this.gridBelegstatus.PrintTorderelIcon = false;
            this.gridBelegstatus.PrintFooter = false;
            this.gridBelegstatus.PrintHeader = false;
            this.gridBelegstatus.PrintOrientationLandscape = false;
            this.gridBelegstatus.ReadOnly = false;
            this.gridBelegstatus.ResetColumnCaption = true;
            this.gridBelegstatus.SelectedValue = null;
            this.gridBelegstatus.SimpleSearchProvider = null;
            this.gridBelegstatus.Size = new System.Drawing.Size(620, 427);
            this.gridBelegstatus.TabIndex = 2;
            this.gridBelegstatus.UniversalLayoutGridSettings = null;
            this.gridBelegstatus.UniversalLayoutGridSettingsContext = null;
            this.gridBelegstatus.UseCalcManager = false;
            this.gridBelegstatus.UseDefaultColors = true;
            this.gridBelegstatus.ValueMember = null;
            this.gridBelegstatus.SelectionChanged += new System.EventHandler<Torderel.Framework.Windows.Controls.SelectionChangedEventArgs>(this.GridBelegstatusSelectionChanged);
            this.gridBelegstatus.KeyDown += new System.EventHandler<System.Windows.Forms.KeyEventArgs>(this.GridBelegstatusKeyDown);
            this.gridBelegstatus.InitializeLayout += new System.EventHandler<System.EventArgs>(this.GridBelegstatusInitializeLayout);
            // 
            // lnkAddBelegstatus
            // 
            this.lnkAddBelegstatus.DefaultImageType = Torderel.Framework.Windows.Controls.DefaultImageType.New;
            this.lnkAddBelegstatus.HintContent = null;
            this.lnkAddBelegstatus.Location = new System.Drawing.Point(0, 0);
            this.lnkAddBelegstatus.Margin = new System.Windows.Forms.Padding(0);
            this.lnkAddBelegstatus.Name = "lnkAddBelegstatus";
            this.lnkAddBelegstatus.Size = new System.Drawing.Size(163, 25);
            this.lnkAddBelegstatus.TabIndex = 1;
            this.lnkAddBelegstatus.TextContent = "Neuen Belegstatus anlegen";
            this.lnkAddBelegstatus.TextContentFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkAddBelegstatus.TextContentForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.lnkAddBelegstatus.TextContentHoverForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.lnkAddBelegstatus.UseDefaultImageContent = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.btnUpBelegstatus, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnDownBelegstatus, 0, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(620, 30);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(30, 427);
            this.tableLayoutPanel3.TabIndex = 5;
            // 
            // btnUpBelegstatus
            // 
            this.btnUpBelegstatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUpBelegstatus.Image = ResourcesConfiguration.FI_Sortieren_nach_oben_16x16;
            this.btnUpBelegstatus.Location = new System.Drawing.Point(3, 187);
            this.btnUpBelegstatus.Name = "btnUpBelegstatus";
            this.btnUpBelegstatus.Size = new System.Drawing.Size(24, 23);
            this.btnUpBelegstatus.TabIndex = 3;
            this.btnUpBelegstatus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnUpBelegstatus.UseVisualStyleBackColor = true;
            this.btnUpBelegstatus.Click += new System.EventHandler(this.BtnUpBelegstatusClick);
            // 
            // btnDownBelegstatus
            // 
            this.btnDownBelegstatus.Image = ResourcesConfiguration.FI_Sortieren_nach_unten_16x16;
            this.btnDownBelegstatus.Location = new System.Drawing.Point(3, 216);
            this.btnDownBelegstatus.Name = "btnDownBelegstatus";
            this.btnDownBelegstatus.Size = new System.Drawing.Size(24, 23);
            this.btnDownBelegstatus.TabIndex = 4;
            this.btnDownBelegstatus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDownBelegstatus.UseVisualStyleBackColor = true;
            this.btnDownBelegstatus.Click += new System.EventHandler(this.BtnDownBelegstatusClick);
            // 
            // BelegstatusView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "BelegstatusView";
            this.Size = new System.Drawing.Size(650, 467);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Torderel.Framework.Windows.Controls.ExtendedGrid gridBelegstatus;
        private Torderel.Framework.Windows.Controls.ExtendedLinkLabel lnkAddBelegstatus;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button btnUpBelegstatus;
        private System.Windows.Forms.Button btnDownBelegstatus;
    }
}
