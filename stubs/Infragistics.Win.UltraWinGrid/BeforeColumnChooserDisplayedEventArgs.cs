/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the event before the column chooser dialog of a
 * grid is shown; the handler may change the dialog.
 */
using System;

namespace Infragistics.Win.UltraWinGrid
{
  public delegate void BeforeColumnChooserDisplayedEventHandler(object sender, BeforeColumnChooserDisplayedEventArgs e);

  public class BeforeColumnChooserDisplayedEventArgs : EventArgs
  {
    public BeforeColumnChooserDisplayedEventArgs(ColumnChooserDialog dialog)
    {
      Dialog = dialog;
    }

    public ColumnChooserDialog Dialog { get; }
  }
}
