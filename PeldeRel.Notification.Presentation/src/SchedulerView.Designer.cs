using Torderel.Framework.Windows.Controls;

namespace PeldeRel.Notification.Presentation
{
    partial class SchedulerView
    {
        private System.ComponentModel.IContainer components = null;

        internal ExtendedLinkLabel lnkRemoveNotification;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        internal Torderel.Framework.Windows.Controls.ExtendedLinkLabel lnkEditNotification;
        internal ExtendedGrid grdFilter;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lnkRemoveNotification = new Torderel.Framework.Windows.Controls.ExtendedLinkLabel();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lnkEditNotification = new Torderel.Framework.Windows.Controls.ExtendedLinkLabel();
            this.grdFilter = new Torderel.Framework.Windows.Controls.ExtendedGrid();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lnkRemoveNotification
            // 
            this.lnkRemoveNotification.AccessibleName = "Benachrichtigung löschen";
            this.lnkRemoveNotification.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            this.lnkRemoveNotification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lnkRemoveNotification.HintContent = null;
            this.lnkRemoveNotification.Location = new System.Drawing.Point(153, 3);
            this.lnkRemoveNotification.Name = "lnkRemoveNotification";
            this.lnkRemoveNotification.Size = new System.Drawing.Size(144, 19);
            this.lnkRemoveNotification.TabIndex = 5;
            this.lnkRemoveNotification.TextContent = "Benachrichtigung löschen";
            this.lnkRemoveNotification.TextContentFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.tableLayoutPanel.ColumnCount = 3;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.lnkRemoveNotification, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.lnkEditNotification, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.grdFilter, 0, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(450, 120);
            this.tableLayoutPanel.TabIndex = 6;
            // 
            // lnkEditNotification
            // 
            this.lnkEditNotification.AccessibleName = "Benachrichtigung bearbeiten";
            this.lnkEditNotification.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            this.lnkEditNotification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lnkEditNotification.HintContent = null;
            this.lnkEditNotification.Location = new System.Drawing.Point(3, 3);
            this.lnkEditNotification.Name = "lnkEditNotification";
            this.lnkEditNotification.Size = new System.Drawing.Size(144, 19);
            this.lnkEditNotification.TabIndex = 5;
            this.lnkEditNotification.TextContent = "Benachrichtigung bearbeiten";
            this.lnkEditNotification.TextContentFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // grdFilter
            // 
            this.grdFilter.ActiveCell = null;
            this.grdFilter.ActiveRow = null;
            this.grdFilter.AlphaNumericComparisonMode = Torderel.Framework.Windows.Controls.AlphaNumericComparisonMode.None;
            this.grdFilter.AutoScroll = true;
            this.grdFilter.AutoSelectActiveRow = false;
            this.grdFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.grdFilter.BodyContextMenuKey = null;
            this.grdFilter.CalcFrequency = Torderel.Framework.Windows.Controls.CalcFrequency.OnEveryInput;
            this.tableLayoutPanel.SetColumnSpan(this.grdFilter, 3);
            this.grdFilter.CommandBarHost = null;
            this.grdFilter.DefaultSettingsContextKey = null;
            this.grdFilter.DeferredCalculationsEnabled = false;
            this.grdFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdFilter.GotoSearchStrategy = null;
            this.grdFilter.GridSettingsChanged = false;
            this.grdFilter.GroupByRowContextMenuKey = null;
            this.grdFilter.HeaderContextMenuKey = null;
            this.grdFilter.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
            this.grdFilter.Key = null;
            this.grdFilter.Location = new System.Drawing.Point(3, 28);
            this.grdFilter.Name = "grdFilter";
            this.grdFilter.NoDataPrompt = "Keine Daten vorhanden";
            this.grdFilter.OwnerWorkItem = null;
            this.grdFilter.Padding = new System.Windows.Forms.Padding(3);
            this.grdFilter.PerformAutoSizeType = Torderel.Framework.Windows.Controls.PerformAutoSizeType.None;
            this.grdFilter.PrintTorderelIcon = false;
            this.grdFilter.PrintFooter = false;
            this.grdFilter.PrintHeader = false;
            this.grdFilter.PrintOrientationLandscape = false;
            this.grdFilter.ResetColumnCaption = true;
            this.grdFilter.SelectedValue = null;
            this.grdFilter.SimpleSearchProvider = null;
            this.grdFilter.Size = new System.Drawing.Size(444, 89);
            this.grdFilter.TabIndex = 1;
            this.grdFilter.UniversalLayoutGridSettings = null;
            this.grdFilter.UniversalLayoutGridSettingsContext = null;
            this.grdFilter.UseCalcManager = false;
            this.grdFilter.UseDefaultColors = true;
            this.grdFilter.ValueMember = null;
            this.grdFilter.SelectionChanged += new System.EventHandler<Torderel.Framework.Windows.Controls.SelectionChangedEventArgs>(this.grdFilter_SelectionChanged);
            this.grdFilter.Enter += new System.EventHandler(this.grdFilter_Enter);
            // 
            // SchedulerView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "SchedulerView";
            this.Size = new System.Drawing.Size(450, 120);
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
