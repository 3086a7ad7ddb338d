// ReSharper disable once CheckNamespace
namespace PeldeRel.MobileClient.Presentation.Controls
{
    partial class NormalDocumentViewControl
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

        private void InitializeComponent()
        {
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.GdViewer = new GdPicture14.GdViewer();
            this.lvlMaxPage = new System.Windows.Forms.Label();
            this.txtCurrentPage = new System.Windows.Forms.TextBox();
            this.toolsMenuStrip = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.FullScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.documentViewerMenuStrip = new System.Windows.Forms.MenuStrip();
            this.firstPageToolStripButton = new System.Windows.Forms.ToolStripMenuItem();
            this.previousPageToolStripButton = new System.Windows.Forms.ToolStripMenuItem();
            this.nextPageToolStripButton = new System.Windows.Forms.ToolStripMenuItem();
            this.lastPageToolStripButton = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomInToolStripButton = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomOutToolStripButton = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomLevelsToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.lvlPage = new System.Windows.Forms.Label();
            this.tableLayoutPanel3.SuspendLayout();
            this.toolsMenuStrip.SuspendLayout();
            this.documentViewerMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 5;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 323F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.GdViewer, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.lvlMaxPage, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.txtCurrentPage, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.toolsMenuStrip, 4, 0);
            this.tableLayoutPanel3.Controls.Add(this.documentViewerMenuStrip, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.lvlPage, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 3;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(977, 806);
            this.tableLayoutPanel3.TabIndex = 6;
            // 
            // GdViewer
            // 
            this.GdViewer.AllowDropFile = false;
            this.GdViewer.AnimateGIF = false;
            this.GdViewer.AnnotationDropShadow = false;
            this.GdViewer.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.GdViewer.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.GdViewer.BackColor = System.Drawing.Color.Black;
            this.GdViewer.BackgroundImage = null;
            this.GdViewer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.GdViewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel3.SetColumnSpan(this.GdViewer, 5);
            this.GdViewer.ContinuousViewMode = true;
            this.GdViewer.Cursor = System.Windows.Forms.Cursors.Default;
            this.GdViewer.DisplayQuality = GdPicture14.DisplayQuality.DisplayQualityBicubic;
            this.GdViewer.DisplayQualityAuto = false;
            this.GdViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GdViewer.DocumentAlignment = GdPicture14.ViewerDocumentAlignment.DocumentAlignmentMiddleCenter;
            this.GdViewer.DocumentPosition = GdPicture14.ViewerDocumentPosition.DocumentPositionMiddleCenter;
            this.GdViewer.EnabledProgressBar = true;
            this.GdViewer.EnableMenu = true;
            this.GdViewer.EnableMouseWheel = true;
            this.GdViewer.ForceScrollBars = false;
            this.GdViewer.ForceTemporaryMode = false;
            this.GdViewer.ForeColor = System.Drawing.Color.Black;
            this.GdViewer.Gamma = 1F;
            this.GdViewer.HQAnnotationRendering = true;
            this.GdViewer.IgnoreDocumentResolution = false;
            this.GdViewer.KeepDocumentPosition = false;
            this.GdViewer.Location = new System.Drawing.Point(3, 33);
            this.GdViewer.LockViewer = false;
            this.GdViewer.MagnifierHeight = 90;
            this.GdViewer.MagnifierWidth = 160;
            this.GdViewer.MagnifierZoomX = 2F;
            this.GdViewer.MagnifierZoomY = 2F;
            this.GdViewer.MouseButtonForMouseMode = GdPicture14.MouseButton.MouseButtonLeft;
            this.GdViewer.MouseMode = GdPicture14.ViewerMouseMode.MouseModePan;
            this.GdViewer.MouseWheelMode = GdPicture14.ViewerMouseWheelMode.MouseWheelModeZoom;
            this.GdViewer.Name = "GdViewer";
            this.GdViewer.PdfDisplayFormField = true;
            this.GdViewer.PdfEnableFileLinks = true;
            this.GdViewer.PdfEnableLinks = true;
            this.GdViewer.PdfShowDialogForPassword = true;
            this.GdViewer.RectBorderColor = System.Drawing.Color.Black;
            this.GdViewer.RectBorderSize = 1;
            this.GdViewer.RectIsEditable = true;
            this.GdViewer.RegionsAreEditable = true;
            this.GdViewer.ScrollBars = true;
            this.GdViewer.ScrollLargeChange = ((short)(50));
            this.GdViewer.ScrollSmallChange = ((short)(1));
            this.GdViewer.SilentMode = true;
            this.GdViewer.Size = new System.Drawing.Size(971, 770);
            this.GdViewer.TabIndex = 6;
            this.GdViewer.Zoom = 1D;
            this.GdViewer.ZoomCenterAtMousePosition = false;
            this.GdViewer.ZoomMode = GdPicture14.ViewerZoomMode.ZoomMode100;
            this.GdViewer.ZoomStep = 25;
            // 
            // lvlMaxPage
            // 
            this.lvlMaxPage.AutoSize = true;
            this.lvlMaxPage.Location = new System.Drawing.Point(398, 7);
            this.lvlMaxPage.Margin = new System.Windows.Forms.Padding(0, 7, 0, 0);
            this.lvlMaxPage.Name = "lvlMaxPage";
            this.lvlMaxPage.Size = new System.Drawing.Size(21, 13);
            this.lvlMaxPage.TabIndex = 2;
            this.lvlMaxPage.Text = "/ 0";
            // 
            // txtCurrentPage
            // 
            this.txtCurrentPage.Location = new System.Drawing.Point(359, 4);
            this.txtCurrentPage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.txtCurrentPage.Name = "txtCurrentPage";
            this.txtCurrentPage.Size = new System.Drawing.Size(34, 20);
            this.txtCurrentPage.TabIndex = 3;
            this.txtCurrentPage.Text = "0";
            this.txtCurrentPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCurrentPage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtCurrentPage_KeyPress);
            this.txtCurrentPage.Leave += new System.EventHandler(this.TxtCurrentPage_Leave);
            this.txtCurrentPage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TxtCurrentPage_MouseUp);
            // 
            // toolsMenuStrip
            // 
            this.toolsMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.FullScreenToolStripMenuItem});
            this.toolsMenuStrip.Location = new System.Drawing.Point(431, 0);
            this.toolsMenuStrip.Name = "toolsMenuStrip";
            this.toolsMenuStrip.Size = new System.Drawing.Size(546, 24);
            this.toolsMenuStrip.TabIndex = 5;
            this.toolsMenuStrip.Text = "menuStrip1";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(63, 20);
            this.toolStripMenuItem1.Text = "Drucken";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.PrintToolStripMenuItem_Click);
            // 
            // FullScreenToolStripMenuItem
            // 
            this.FullScreenToolStripMenuItem.Name = "FullScreenToolStripMenuItem";
            this.FullScreenToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.FullScreenToolStripMenuItem.Text = "Vollbild";
            this.FullScreenToolStripMenuItem.Click += new System.EventHandler(this.FullScreenToolStripMenuItem_Click);
            // 
            // documentViewerMenuStrip
            // 
            this.documentViewerMenuStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.documentViewerMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.firstPageToolStripButton,
            this.previousPageToolStripButton,
            this.nextPageToolStripButton,
            this.lastPageToolStripButton,
            this.zoomInToolStripButton,
            this.zoomOutToolStripButton,
            this.zoomLevelsToolStripComboBox});
            this.documentViewerMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.documentViewerMenuStrip.Name = "documentViewerMenuStrip";
            this.documentViewerMenuStrip.Size = new System.Drawing.Size(312, 25);
            this.documentViewerMenuStrip.TabIndex = 1;
            this.documentViewerMenuStrip.Text = "documentViewerMenuStrip";
            // 
            // firstPageToolStripButton
            // 
            this.firstPageToolStripButton.Name = "firstPageToolStripButton";
            this.firstPageToolStripButton.Size = new System.Drawing.Size(30, 21);
            this.firstPageToolStripButton.Text = "|<";
            this.firstPageToolStripButton.Click += new System.EventHandler(this.FirstPageToolStripButton_Click);
            // 
            // previousPageToolStripButton
            // 
            this.previousPageToolStripButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.previousPageToolStripButton.Name = "previousPageToolStripButton";
            this.previousPageToolStripButton.Size = new System.Drawing.Size(35, 21);
            this.previousPageToolStripButton.Text = "<<";
            this.previousPageToolStripButton.Click += new System.EventHandler(this.PreviousPageToolStripButtonClick);
            // 
            // nextPageToolStripButton
            // 
            this.nextPageToolStripButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.nextPageToolStripButton.Name = "nextPageToolStripButton";
            this.nextPageToolStripButton.Size = new System.Drawing.Size(35, 21);
            this.nextPageToolStripButton.Text = ">>";
            this.nextPageToolStripButton.Click += new System.EventHandler(this.NextPageToolStripButtonClick);
            // 
            // lastPageToolStripButton
            // 
            this.lastPageToolStripButton.Name = "lastPageToolStripButton";
            this.lastPageToolStripButton.Size = new System.Drawing.Size(30, 21);
            this.lastPageToolStripButton.Text = ">|";
            this.lastPageToolStripButton.Click += new System.EventHandler(this.LastPageToolStripButton_Click);
            // 
            // zoomInToolStripButton
            // 
            this.zoomInToolStripButton.Name = "zoomInToolStripButton";
            this.zoomInToolStripButton.Size = new System.Drawing.Size(27, 21);
            this.zoomInToolStripButton.Text = "+";
            this.zoomInToolStripButton.Click += new System.EventHandler(this.ZoomInToolStripButton_Click);
            // 
            // zoomOutToolStripButton
            // 
            this.zoomOutToolStripButton.Name = "zoomOutToolStripButton";
            this.zoomOutToolStripButton.Size = new System.Drawing.Size(24, 21);
            this.zoomOutToolStripButton.Text = "-";
            this.zoomOutToolStripButton.Click += new System.EventHandler(this.ZoomOutToolStripButton_Click);
            // 
            // zoomLevelsToolStripComboBox
            // 
            this.zoomLevelsToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zoomLevelsToolStripComboBox.Name = "zoomLevelsToolStripComboBox";
            this.zoomLevelsToolStripComboBox.Size = new System.Drawing.Size(121, 21);
            this.zoomLevelsToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.ZoomLevelsToolStripComboBox_SelectedIndexChanged);
            // 
            // lvlPage
            // 
            this.lvlPage.AutoSize = true;
            this.lvlPage.Location = new System.Drawing.Point(323, 7);
            this.lvlPage.Margin = new System.Windows.Forms.Padding(0, 7, 0, 0);
            this.lvlPage.Name = "lvlPage";
            this.lvlPage.Size = new System.Drawing.Size(31, 13);
            this.lvlPage.TabIndex = 4;
            this.lvlPage.Text = "Seite";
            // 
            // NormalDocumentViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel3);
            this.Name = "NormalDocumentViewControl";
            this.Size = new System.Drawing.Size(977, 806);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.toolsMenuStrip.ResumeLayout(false);
            this.toolsMenuStrip.PerformLayout();
            this.documentViewerMenuStrip.ResumeLayout(false);
            this.documentViewerMenuStrip.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        internal GdPicture14.GdViewer GdViewer;
        private System.Windows.Forms.Label lvlMaxPage;
        private System.Windows.Forms.TextBox txtCurrentPage;
        private System.Windows.Forms.MenuStrip toolsMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem FullScreenToolStripMenuItem;
        private System.Windows.Forms.MenuStrip documentViewerMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem firstPageToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem previousPageToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem nextPageToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem lastPageToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem zoomInToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem zoomOutToolStripButton;
        private System.Windows.Forms.ToolStripComboBox zoomLevelsToolStripComboBox;
        private System.Windows.Forms.Label lvlPage;
    }
}
