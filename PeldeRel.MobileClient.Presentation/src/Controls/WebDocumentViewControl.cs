/*
 * Shows a document in the embedded WebBrowser with a print dialog and a FullScreenDemanded event.
 * The host can hide its menu item through FullScreenButtonVisible.
 */
using System;
using System.Windows.Forms;

// ReSharper disable once CheckNamespace
namespace PeldeRel.MobileClient.Presentation.Controls
{
    public partial class WebDocumentViewControl : UserControl
    {
        public bool FullScreenButtonVisible
        {
            get { return FullScreenToolStripMenuItem.Visible; }
            set { FullScreenToolStripMenuItem.Visible = value; }
        }

        public string DocumentPath { get; private set; }
        public event EventHandler FullScreenDemanded;

        public WebDocumentViewControl()
        {
            InitializeComponent();
        }

        public void ShowFile(string filePath)
        {
            this.DocumentPath = filePath;

            // These settings are applied on every call, and enabling the context menu here
            // overrides the designer's disabled setting. Navigation stays allowed, since the
            // browser refuses every navigation after its first page otherwise and a later call
            // would leave the previous document shown. The false argument keeps the navigation
            // in this control rather than a new window.
            this.DocumentWebBrowser.AllowNavigation = true;
            this.DocumentWebBrowser.AllowWebBrowserDrop = false;
            this.DocumentWebBrowser.IsWebBrowserContextMenuEnabled = true;
            this.DocumentWebBrowser.Navigate(filePath, false);
        }

        private void FullScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.FullScreenDemanded?.Invoke(this, EventArgs.Empty);
        }

        private void PrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DocumentWebBrowser.ShowPrintDialog();
        }
    }
}
