/*
 * Wraps a GdPicture GdViewer with toolbar controls for page navigation, typed page jumps, zoom
 * steps, a zoom combo box, printing and a full-screen request. Every action that can change the
 * page ends in SetViewerButtonsAndTexts, which reads the viewer and recomputes the page text and
 * the enabled state and colour of the navigation buttons. Zoom choices are ZoomInfo items in the
 * combo box. Selecting one, by the user or through ChangeZoom, runs ChangeZoomInternal, which
 * applies it to the viewer and raises CurrentZoomInfoChanged.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GdPicture14;

// ReSharper disable once CheckNamespace
namespace PeldeRel.MobileClient.Presentation.Controls
{
    public partial class NormalDocumentViewControl : UserControl
    {
        public bool FullScreenButtonVisible
        {
            get { return FullScreenToolStripMenuItem.Visible; }
            set { FullScreenToolStripMenuItem.Visible = value; }
        }

        public string DocumentPath { get; private set; }

        /// <summary>
        /// Null until an item is selected, because FillZoomLevels selects none.
        /// </summary>
        public ZoomInfo CurrentZoomInfo
        {
            get { return this.zoomLevelsToolStripComboBox.SelectedItem as ZoomInfo; }
        }

        public event EventHandler FullScreenDemanded;
        public event EventHandler CurrentZoomInfoChanged;

        /// <summary>
        /// True once the page box has selected its text for the current focus. Leave clears it so
        /// the next entry selects all again.
        /// </summary>
        private bool _txtCurrentPageAlreadyFocused;

        public NormalDocumentViewControl()
        {
            InitializeComponent();
            this.txtCurrentPage.GotFocus += TxtCurrentPage_GotFocus;
            this.FillZoomLevels();
            this.SetViewerButtonsAndTexts();
        }

        public void CloseDocument()
        {
            this.GdViewer.CloseDocument();
            // The combo box keeps its selection here, so CurrentZoomInfo can differ from the
            // viewer until the next ShowFile.
            this.GdViewer.ZoomMode = ViewerZoomMode.ZoomModeWidthViewer;
            this.GdViewer.DocumentAlignment = ViewerDocumentAlignment.DocumentAlignmentTopCenter;
            this.SetViewerButtonsAndTexts();
        }

        public void ShowFile(string filePath, ZoomInfo zoomInfo)
        {
            // Setting SelectedItem inside ChangeZoom fires SelectedIndexChanged only when the
            // index changes. The explicit call reapplies the zoom even when the same item was
            // already selected, for example after CloseDocument reset the mode.
            this.ChangeZoomInternal(this.ChangeZoom(zoomInfo));
            this.DocumentPath = filePath;
            this.GdViewer.DisplayFromFile(filePath);
            this.SetViewerButtonsAndTexts();
        }

        public void UpdateUi()
        {
            this.SetViewerButtonsAndTexts();
        }

        /// <summary>
        /// Selects and returns the entry equal in factor and mode. First throws
        /// InvalidOperationException when there is none, for example for a factor of 0.3.
        /// </summary>
        public ZoomInfo ChangeZoom(ZoomInfo zoomInfo)
        {
            return (ZoomInfo)(this.zoomLevelsToolStripComboBox.SelectedItem = this.zoomLevelsToolStripComboBox.Items
                                                                                  .OfType<ZoomInfo>().First(zi => zi.ZoomFactor == zoomInfo.ZoomFactor && zi.ZoomMode == zoomInfo.ZoomMode));
        }

        public void RefreshView()
        {
            this.GdViewer.Redraw();
        }

        private void SetViewerButtonsAndTexts()
        {
            Color inActiv = Color.FromArgb(0xE0, 0xE0, 0xE0);
            Color active = Color.FromArgb(180, 220, 105);

            // First and previous are enabled only past page 1. Next and last need several pages
            // and a current page that isn't the last. With PageCount 0 the page text is empty and
            // "/ " is shown.
            bool enabled = this.GdViewer.CurrentPage > 1;
            this.firstPageToolStripButton.Enabled = enabled;
            this.firstPageToolStripButton.BackColor = (enabled ? active : inActiv);

            this.previousPageToolStripButton.Enabled = enabled;
            this.previousPageToolStripButton.BackColor = (enabled ? active : inActiv);

            enabled = this.GdViewer.PageCount > 1 && !(this.GdViewer.CurrentPage == GdViewer.PageCount);

            this.nextPageToolStripButton.Enabled = enabled;
            this.nextPageToolStripButton.BackColor = (enabled ? active : inActiv);

            this.lastPageToolStripButton.Enabled = enabled;
            this.lastPageToolStripButton.BackColor = (enabled ? active : inActiv);

            this.txtCurrentPage.Text = (GdViewer.PageCount == 0) ? string.Empty : this.GdViewer.CurrentPage.ToString();
            this.lvlMaxPage.Text = "/ " + ((GdViewer.PageCount == 0) ? string.Empty : this.GdViewer.PageCount.ToString());
        }

        private void NextPageToolStripButtonClick(object sender, EventArgs e)
        {
            this.GdViewer.DisplayNextPage();
            this.SetViewerButtonsAndTexts();
        }

        private void PreviousPageToolStripButtonClick(object sender, EventArgs e)
        {
            this.GdViewer.DisplayPreviousPage();
            this.SetViewerButtonsAndTexts();
        }

        private void FirstPageToolStripButton_Click(object sender, EventArgs e)
        {
            this.GdViewer.DisplayFirstPage();
            this.SetViewerButtonsAndTexts();
        }

        private void LastPageToolStripButton_Click(object sender, EventArgs e)
        {
            this.GdViewer.DisplayLastPage();
            this.SetViewerButtonsAndTexts();
        }

        private void PrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.GdViewer.PrintDialog();
        }

        private void FullScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.FullScreenDemanded?.Invoke(this, EventArgs.Empty);
        }

        private void ZoomOutToolStripButton_Click(object sender, EventArgs e)
        {
            // A non-OK status is reported in a message box. These steps never change the combo box
            // selection.
            var status = this.GdViewer.ZoomOUT();

            if (status != GdPictureStatus.OK)
            {
                MessageBox.Show("Sie können das Dokument nicht weiter verkleinern!");
            }
        }

        private void ZoomInToolStripButton_Click(object sender, EventArgs e)
        {
            var status = this.GdViewer.ZoomIN();

            if (status != GdPictureStatus.OK)
            {
                MessageBox.Show("Sie können das Dokument nicht weiter vergrößern!");
            }
        }

        private void ZoomLevelsToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ChangeZoomInternal(this.zoomLevelsToolStripComboBox.SelectedItem as ZoomInfo);
        }

        private void ChangeZoomInternal(ZoomInfo zoomInfo)
        {
            // SelectedItem is null while no entry is selected.
            if (zoomInfo == null)
            {
                return;
            }

            this.GdViewer.ZoomMode = zoomInfo.ZoomMode;

            // Only custom entries carry a factor; the fit modes leave Zoom unchanged.
            if (zoomInfo.ZoomFactor.HasValue)
            {
                this.GdViewer.Zoom = zoomInfo.ZoomFactor.Value;
            }

            this.CurrentZoomInfoChanged?.Invoke(this, EventArgs.Empty);
        }

        private void FillZoomLevels()
        {
            this.zoomLevelsToolStripComboBox.Items.Clear();

            this.zoomLevelsToolStripComboBox.Items.Add(new ZoomInfo(ViewerZoomMode.ZoomModeHeightViewer, null, "An Höhe anpassen"));
            this.zoomLevelsToolStripComboBox.Items.Add(new ZoomInfo(ViewerZoomMode.ZoomModeWidthViewer, null, "An Breite anpassen"));

            // Multiples of 0.25 are exact in binary, so the loop reaches exactly 2 and adds eight
            // entries, 25% to 200%. Exact values also let ChangeZoom match factors with ==.
            for (double i = 0.25; i <= 2; i += 0.25)
            {
                int percent = (int)Math.Round(i * 100, MidpointRounding.AwayFromZero);

                this.zoomLevelsToolStripComboBox.Items.Add(new ZoomInfo(ViewerZoomMode.ZoomModeCustom, i, $"{percent}%"));
            }
        }

        private void TxtCurrentPage_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
            {
                return;
            }

            if (!int.TryParse(this.txtCurrentPage.Text, out int sendedNumber))
            {
                return;
            }

            // Clamps into 0..PageCount. With 5 pages, 9 becomes 5 and is written back; -3, or any
            // number with no document, becomes 0 and is ignored.
            var checkedNumer = Math.Max(Math.Min(sendedNumber, this.GdViewer.PageCount), 0);

            if (checkedNumer == 0)
            {
                return;
            }

            if (checkedNumer != sendedNumber)
            {
                this.txtCurrentPage.Text = checkedNumer.ToString();
            }

            // The selection lets the next typed number replace the text, even when the page is
            // unchanged and not redisplayed.
            this.txtCurrentPage.SelectAll();

            if (this.GdViewer.CurrentPage == checkedNumer)
            {
                return;
            }

            this.GdViewer.DisplayPage(checkedNumer);
            this.SetViewerButtonsAndTexts();
        }

        private void TxtCurrentPage_Leave(object sender, EventArgs e)
        {
            this._txtCurrentPageAlreadyFocused = false;
        }

        private void TxtCurrentPage_GotFocus(object sender, EventArgs e)
        {
            // Focus gained by a mouse click is handled in MouseUp instead, since the click would
            // place the caret and undo a selection made here.
            if (Control.MouseButtons != MouseButtons.None)
            {
                return;
            }

            this.txtCurrentPage.SelectAll();
            this._txtCurrentPageAlreadyFocused = true;
        }

        private void TxtCurrentPage_MouseUp(object sender, MouseEventArgs e)
        {
            // Only the first mouse-up after entering selects all, so later clicks can place the
            // caret. A drag that already selected text is kept.
            if (this._txtCurrentPageAlreadyFocused || this.txtCurrentPage.SelectionLength != 0)
            {
                return;
            }

            this._txtCurrentPageAlreadyFocused = true;
            this.txtCurrentPage.SelectAll();
        }

        public class ZoomInfo
        {
            public double? ZoomFactor { get; }
            public ViewerZoomMode ZoomMode { get; }
            public string DisplayText { get; }

            public ZoomInfo(ViewerZoomMode zoomMode, double? zoomFactor = null, string displayText = null)
            {
                this.ZoomFactor = zoomFactor;
                this.ZoomMode = zoomMode;
                this.DisplayText = displayText;
            }

            public override string ToString()
            {
                return this.DisplayText;
            }
        }
    }
}
