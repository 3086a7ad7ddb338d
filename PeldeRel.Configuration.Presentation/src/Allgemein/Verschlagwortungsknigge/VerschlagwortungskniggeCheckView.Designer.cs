using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;

namespace PeldeRel.Configuration.Presentation.Allgemein.Verschlagwortungsknigge
{
    partial class VerschlagwortungskniggeCheckView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerschlagwortungskniggeCheckView));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.lblRows = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.btnClose = new System.Windows.Forms.Button();
            this.grdCheck = new Torderel.Framework.Windows.Controls.ExtendedGrid();
            this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.windowSmartPartInfo1 = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Controls.Add(this.extendedLabel1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblRows, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnClose, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.grdCheck, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(770, 490);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // extendedLabel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.extendedLabel1, 2);
            this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel1.Location = new System.Drawing.Point(13, 13);
            this.extendedLabel1.Name = "extendedLabel1";
            this.extendedLabel1.Size = new System.Drawing.Size(744, 54);
            this.extendedLabel1.TabIndex = 3;
            this.extendedLabel1.Text = resources.GetString("extendedLabel1.Text");
            this.extendedLabel1.UseBoldFont = true;
            // 
            // lblRows
            // 
            this.lblRows.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lblRows.Location = new System.Drawing.Point(13, 453);
            this.lblRows.Name = "lblRows";
            this.lblRows.Size = new System.Drawing.Size(144, 24);
            this.lblRows.TabIndex = 2;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(677, 453);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Schließen";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // grdCheck
            // 
            this.grdCheck.ActiveCell = null;
            this.grdCheck.ActiveRow = null;
            this.grdCheck.AlphaNumericComparisonMode = Torderel.Framework.Windows.Controls.AlphaNumericComparisonMode.Ordinal;
            this.grdCheck.BodyContextMenuKey = null;
            this.grdCheck.CalcFrequency = Torderel.Framework.Windows.Controls.CalcFrequency.Never;
            this.tableLayoutPanel1.SetColumnSpan(this.grdCheck, 2);
            this.grdCheck.CommandBarHost = null;
            this.grdCheck.DefaultSettings = null;
            this.grdCheck.DefaultSettingsContextKey = null;
            this.grdCheck.DeferredCalculationsEnabled = false;
            this.grdCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCheck.GotoSearchStrategy = null;
            this.grdCheck.GridSettingsChanged = false;
            this.grdCheck.GroupByRowContextMenuKey = null;
            this.grdCheck.HeaderContextMenuKey = null;
            this.grdCheck.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
            this.grdCheck.Key = null;
            this.grdCheck.Location = new System.Drawing.Point(13, 73);
            this.grdCheck.MultiSelect = true;
            this.grdCheck.Name = "grdCheck";
            this.grdCheck.NoDataPrompt = "Keine Daten vorhanden";
            this.grdCheck.OwnerWorkItem = null;
            this.grdCheck.PrintTorderelIcon = false;
            this.grdCheck.PrintFooter = false;
            this.grdCheck.PrintHeader = false;
            this.grdCheck.PrintOrientationLandscape = false;
            this.grdCheck.ResetColumnCaption = true;
            this.grdCheck.SelectedValue = null;
            this.grdCheck.SimpleSearchProvider = null;
            this.grdCheck.Size = new System.Drawing.Size(744, 374);
            this.grdCheck.TabIndex = 0;
            this.grdCheck.UniversalLayoutGridSettings = null;
            this.grdCheck.UniversalLayoutGridSettingsContext = null;
            this.grdCheck.UseCalcManager = false;
            this.grdCheck.UseDefaultColors = true;
            this.grdCheck.ValueMember = null;
            this.grdCheck.SelectionChanged += new System.EventHandler<Torderel.Framework.Windows.Controls.SelectionChangedEventArgs>(this.grdCheck_SelectionChanged);
            this.grdCheck.KeyDown += new System.EventHandler<System.Windows.Forms.KeyEventArgs>(this.GrdCheckKeyDown);
            // 
            // windowSmartPartInfo1
            // 
            this.windowSmartPartInfo1.AcceptButton = null;
            this.windowSmartPartInfo1.AllowClose = false;
            this.windowSmartPartInfo1.BorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.windowSmartPartInfo1.CancelButton = this.btnClose;
            this.windowSmartPartInfo1.Description = "";
            this.windowSmartPartInfo1.MinimizeBox = false;
            this.windowSmartPartInfo1.Modal = true;
            this.windowSmartPartInfo1.ShowIcon = false;
            this.windowSmartPartInfo1.ShowInTaskbar = false;
            this.windowSmartPartInfo1.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.windowSmartPartInfo1.Title = "Daten prüfen";
            // 
            // infoProvider
            // 
            this.infoProvider.Items.Add(this.windowSmartPartInfo1);
            // 
            // VerschlagwortungskniggeCheckView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "VerschlagwortungskniggeCheckView";
            this.Size = new System.Drawing.Size(770, 490);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion


        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Torderel.Framework.Windows.Controls.ExtendedGrid grdCheck;
        private System.Windows.Forms.Button btnClose;
        private WindowSmartPartInfo windowSmartPartInfo1;
        private ExtendedLabel lblRows;
        private ExtendedLabel extendedLabel1;
        private SmartPartInfoProvider infoProvider;
    }
}
