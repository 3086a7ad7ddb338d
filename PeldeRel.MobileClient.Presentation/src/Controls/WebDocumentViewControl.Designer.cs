// ReSharper disable once CheckNamespace
namespace PeldeRel.MobileClient.Presentation.Controls
{
    partial class WebDocumentViewControl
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
            this.DocumentWebBrowser = new System.Windows.Forms.WebBrowser();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolsMenuStrip = new System.Windows.Forms.MenuStrip();
            this.PrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FullScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.toolsMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // DocumentWebBrowser
            // 
            this.DocumentWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DocumentWebBrowser.IsWebBrowserContextMenuEnabled = false;
            this.DocumentWebBrowser.Location = new System.Drawing.Point(0, 25);
            this.DocumentWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.DocumentWebBrowser.Name = "DocumentWebBrowser";
            this.DocumentWebBrowser.ScriptErrorsSuppressed = true;
            this.DocumentWebBrowser.Size = new System.Drawing.Size(571, 458);
            this.DocumentWebBrowser.TabIndex = 2;
            this.DocumentWebBrowser.WebBrowserShortcutsEnabled = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolsMenuStrip);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(571, 25);
            this.panel1.TabIndex = 4;
            // 
            // toolsMenuStrip
            // 
            this.toolsMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PrintToolStripMenuItem,
            this.FullScreenToolStripMenuItem});
            this.toolsMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.toolsMenuStrip.Name = "toolsMenuStrip";
            this.toolsMenuStrip.Size = new System.Drawing.Size(571, 24);
            this.toolsMenuStrip.TabIndex = 6;
            this.toolsMenuStrip.Text = "menuStrip1";
            // 
            // PrintToolStripMenuItem
            // 
            this.PrintToolStripMenuItem.Name = "PrintToolStripMenuItem";
            this.PrintToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
            this.PrintToolStripMenuItem.Text = "Drucken";
            this.PrintToolStripMenuItem.Click += new System.EventHandler(this.PrintToolStripMenuItem_Click);
            // 
            // FullScreenToolStripMenuItem
            // 
            this.FullScreenToolStripMenuItem.Name = "FullScreenToolStripMenuItem";
            this.FullScreenToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.FullScreenToolStripMenuItem.Text = "Vollbild";
            this.FullScreenToolStripMenuItem.Click += new System.EventHandler(this.FullScreenToolStripMenuItem_Click);
            // 
            // WebDocumentViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DocumentWebBrowser);
            this.Controls.Add(this.panel1);
            this.Name = "WebDocumentViewControl";
            this.Size = new System.Drawing.Size(571, 483);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolsMenuStrip.ResumeLayout(false);
            this.toolsMenuStrip.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.WebBrowser DocumentWebBrowser;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.MenuStrip toolsMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem PrintToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem FullScreenToolStripMenuItem;
    }
}
