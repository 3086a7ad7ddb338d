/*
 * Stand-in for the document viewer: the Windows Forms surface of a viewer control. A toolbar with
 * the document and page navigation and the menu entries added by the program, the active page
 * (an image file's page scaled to the surface, with its markers framed: green for confident, orange
 * else; a page naming the file for other files), the note of the page's part below it, and the list
 * of the page's markers beside it unless the OCR pane is hidden. Key releases go to the viewer
 * control as WPF keys. The surface draws on the thread that made it, whichever thread changes the
 * viewer.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Input;
using Torderel.DocumentViewer.Contracts.Controls.Enums;
using Torderel.DocumentViewer.Contracts.Enums;
using Torderel.DocumentViewer.Contracts.Interfaces;

namespace Torderel.DocumentViewer.Viewer
{
    internal sealed class ViewerSurface : UserControl
    {
        private readonly DocumentViewerUC viewer;
        private readonly ToolStrip toolBar = new ToolStrip();
        private readonly ToolStripLabel pageLabel = new ToolStripLabel();
        private readonly PagePanel page = new PagePanel();
        private readonly Label note = new Label();
        private readonly ListBox markers = new ListBox();
        private readonly int thread = System.Threading.Thread.CurrentThread.ManagedThreadId;
        private Bitmap pageImage;
        private bool pending;

        public ViewerSurface(DocumentViewerUC viewer)
        {
            this.viewer = viewer;
            Name = "DocumentViewer";
            toolBar.Items.Add(new ToolStripButton("◀ Beleg", null, (s, e) => viewer.MoveDocument(-1)) { Name = "PreviousDocument" });
            toolBar.Items.Add(new ToolStripButton("◀ Seite", null, (s, e) => viewer.MovePage(-1)) { Name = "PreviousPage" });
            toolBar.Items.Add(pageLabel);
            toolBar.Items.Add(new ToolStripButton("Seite ▶", null, (s, e) => viewer.MovePage(1)) { Name = "NextPage" });
            toolBar.Items.Add(new ToolStripButton("Beleg ▶", null, (s, e) => viewer.MoveDocument(1)) { Name = "NextDocument" });
            toolBar.Items.Add(new ToolStripSeparator());
            page.Dock = DockStyle.Fill;
            page.Paint += PaintPage;
            note.Dock = DockStyle.Bottom;
            note.Name = "Note";
            markers.Dock = DockStyle.Right;
            markers.Width = 220;
            markers.Name = "Markers";
            Controls.Add(page);
            Controls.Add(markers);
            Controls.Add(note);
            Controls.Add(toolBar);
            page.KeyUp += (s, e) => viewer.RaiseKeyUp(KeyInterop.KeyFromVirtualKey((int)e.KeyCode));
            KeyUp += (s, e) => viewer.RaiseKeyUp(KeyInterop.KeyFromVirtualKey((int)e.KeyCode));
        }

        public void AddEntry(string text, string hint, Image image, bool isEnabled, Action onClick)
        {
            toolBar.Items.Add(new ToolStripButton(text, image, (s, e) => onClick()) { ToolTipText = hint, Enabled = isEnabled });
        }

        /// <summary>Shows the viewer's state again, on the surface's thread.</summary>
        public void Redraw()
        {
            Run(Show);
        }

        /// <summary>
        /// Runs the action on the surface's thread: at once when called there, else later through
        /// the message loop (a redraw asked for before the surface has its window waits for it).
        /// </summary>
        private void Run(Action action)
        {
            if (System.Threading.Thread.CurrentThread.ManagedThreadId == thread)
                action();
            else if (IsHandleCreated)
                BeginInvoke(action);
            else
                pending = true;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (pending)
            {
                pending = false;
                Show();
            }
        }

        private void Show()
        {
            var active = viewer.ActivePage;
            DocumentPart part = active.Item1;
            pageImage?.Dispose();
            pageImage = part?.RenderPage(active.Item2);
            pageLabel.Text = viewer.TotalPageCount == 0 ? string.Empty : string.Format("Seite {0} / {1}", viewer.ActivePageIndex + 1, viewer.TotalPageCount);
            note.Text = part?.Note ?? string.Empty;
            markers.Visible = viewer.OcrTabPlacement != TabPlacement.TabControlHidden;
            markers.Items.Clear();
            if (part != null)
                foreach (IMarker marker in part.MarkersOf(active.Item2))
                    markers.Items.Add(marker.Name + ": " + marker.Value);
            page.Invalidate();
        }

        private void PaintPage(object sender, PaintEventArgs e)
        {
            var active = viewer.ActivePage;
            DocumentPart part = active.Item1;
            if (part == null)
                return;
            if (pageImage == null)
            {
                e.Graphics.DrawString(Path.GetFileName(part.Path), Font, Brushes.Black, 10, 10);
                return;
            }
            float scale = Math.Min((float)page.Width / pageImage.Width, (float)page.Height / pageImage.Height);
            e.Graphics.DrawImage(pageImage, 0, 0, pageImage.Width * scale, pageImage.Height * scale);
            foreach (IMarker marker in part.MarkersOf(active.Item2))
            {
                if (marker.Rectangle.IsEmpty)
                    continue;
                using (var pen = new Pen(marker.Confidence == MarkerConfidence.Confident ? Color.Green : Color.Orange, 2))
                    e.Graphics.DrawRectangle(pen, (float)marker.Rectangle.X * scale, (float)marker.Rectangle.Y * scale,
                                             (float)marker.Rectangle.Width * scale, (float)marker.Rectangle.Height * scale);
            }
        }

        private sealed class PagePanel : Panel
        {
            public PagePanel()
            {
                DoubleBuffered = true;
                BackColor = Color.White;
            }
        }
    }
}
