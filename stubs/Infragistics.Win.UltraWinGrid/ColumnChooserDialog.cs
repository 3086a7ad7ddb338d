/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the dialog of the column chooser, closed with OK.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
  public class ColumnChooserDialog : Form
  {
    public ColumnChooserDialog()
    {
      ColumnChooserControl = new UltraGridColumnChooser { Dock = DockStyle.Fill };
      var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
      Controls.Add(ColumnChooserControl);
      Controls.Add(ok);
      AcceptButton = ok;
      Size = new Size(200, 400);
      FormBorderStyle = FormBorderStyle.SizableToolWindow;
    }

    public UltraGridColumnChooser ColumnChooserControl { get; }
    public DefaultableBoolean DisposeOnClose { get; set; }
  }
}
