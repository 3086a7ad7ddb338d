/*
 * Stand-in for the help viewer call of the classic TORDEREL DMS programs (a help file opened at a
 * context id). The help viewer is not rebuilt: the file is handed to the desktop's program for it;
 * a missing file is reported in a message box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace TORDEREL.DMS.Base
{
    public static class Help
    {
        public static void Show(IntPtr owner, string helpFile, int contextId)
        {
            if (!File.Exists(helpFile))
            {
                MessageBox.Show("Die Hilfedatei " + helpFile + " wurde nicht gefunden.", "Hilfe", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Process.Start(new ProcessStartInfo(helpFile) { UseShellExecute = true });
        }
    }
}
