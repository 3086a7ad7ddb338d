/*
 * The host stand-in's workspace for a dialog of its own (see ISdiWorkspace): a window like the
 * shell's main window, which shows the smart part it is given and appears with it; closing the
 * window tells of the smart part first (SmartPartClosing). It belongs to no host, so it fires no
 * shell topics.
 */
using System.Windows.Forms;

namespace Torderel.Framework.PresentationModel.Workspaces
{
    public class SdiShellWorkspace : ShellWorkspace, ISdiWorkspace
    {
        public SdiShellWorkspace()
            : base(string.Empty)
        {
            StartPosition = FormStartPosition.CenterParent;
        }

        public override void Show(object smartPart, SmartParts.ISmartPartInfo smartPartInfo)
        {
            base.Show(smartPart, smartPartInfo);
            if (!Visible)
                Show();
        }
    }
}
