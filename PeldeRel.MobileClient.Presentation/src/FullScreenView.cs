/*
 * Shows the document of a viewer control on the whole screen, in a modal window closed with the
 * Escape key or its close button. The document viewer's zoom is taken over on opening and each
 * change of it is reported through CurrentZoomInfoChanged.
 */
using System;
using System.Windows.Forms;
using PeldeRel.MobileClient.Presentation.Controls;

namespace PeldeRel.MobileClient.Presentation
{
  public class FullScreenView : Form
  {
    private NormalDocumentViewControl _normalDocumentViewControl;

    public event EventHandler CurrentZoomInfoChanged;

    public FullScreenView()
    {
      Text = "TORDEREL DMS Export";
      WindowState = FormWindowState.Maximized;
      ShowInTaskbar = false;
      KeyPreview = true;
      KeyDown += (sender, e) =>
      {
        if (e.KeyCode == Keys.Escape)
        {
          Close();
        }
      };
    }

    public NormalDocumentViewControl.ZoomInfo CurrentZoomInfo => _normalDocumentViewControl?.CurrentZoomInfo;

    public void ShowNormalDocumentModal(IWin32Window owner, string documentPath, NormalDocumentViewControl.ZoomInfo zoomInfo)
    {
      _normalDocumentViewControl = new NormalDocumentViewControl { Dock = DockStyle.Fill, FullScreenButtonVisible = false };
      Controls.Add(_normalDocumentViewControl);
      _normalDocumentViewControl.CurrentZoomInfoChanged += (sender, e) => CurrentZoomInfoChanged?.Invoke(this, EventArgs.Empty);
      Shown += (sender, e) => _normalDocumentViewControl.ShowFile(documentPath, zoomInfo);
      ShowDialog(owner);
      _normalDocumentViewControl.CloseDocument();
    }

    public void ShowWebDocumentModal(IWin32Window owner, string documentPath)
    {
      var webDocumentViewControl = new WebDocumentViewControl { Dock = DockStyle.Fill, FullScreenButtonVisible = false };
      Controls.Add(webDocumentViewControl);
      Shown += (sender, e) => webDocumentViewControl.ShowFile(documentPath);
      ShowDialog(owner);
      Dispose();
    }
  }
}
