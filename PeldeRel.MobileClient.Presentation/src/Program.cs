/*
 * Starts the export viewer: shows the main window until it is closed.
 */
using System;
using System.Windows.Forms;

namespace PeldeRel.MobileClient.Presentation
{
  internal static class Program
  {
    [STAThread]
    private static void Main()
    {
      Application.Run(new TorderelMobileView());
    }
  }
}
