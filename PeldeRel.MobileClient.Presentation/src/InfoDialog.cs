/*
 * The info window of the viewer: the program's name and version.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace PeldeRel.MobileClient.Presentation
{
  /// <summary>
  /// Fixed-size dialog, centred on its owner and built entirely in code: a label filling the window
  /// above an OK button docked at the bottom.
  /// </summary>
  public class InfoDialog : Form
  {
    public InfoDialog()
    {
      Text = "Info";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      MaximizeBox = false;
      MinimizeBox = false;
      ShowInTaskbar = false;
      ClientSize = new Size(320, 120);

      // The version is read from the running assembly when the dialog is built, so it follows the
      // build and not the fixed title text.
      var info = new Label
      {
        Text = "TORDEREL DMS Export V1.5" + "\r\n\r\nVersion " + Assembly.GetExecutingAssembly().GetName().Version,
        TextAlign = ContentAlignment.MiddleCenter,
        Dock = DockStyle.Fill
      };
      var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
      Controls.Add(info);
      Controls.Add(ok);
      // OK is both the accept and the cancel button, so Enter and Escape each close the dialog
      // with DialogResult.OK.
      AcceptButton = ok;
      CancelButton = ok;
    }
  }
}
