/*
 * The host stand-in's workspace for a dialog of its own (see ISdiWorkspace): a window like the
 * shell's main window, which shows the smart part it is given and appears with it, set up from the
 * smart part's window information (a modal smart part makes it a dialog); closing the window tells
 * of the smart part first (SmartPartClosing). The work item it was made for is activated when the
 * window shows a smart part and when it is activated; the window closes with its last smart part,
 * and closing it activates anew the work item that opened it. It belongs to no host, so it fires
 * no shell topics.
 */
using System.Windows.Forms;
using Torderel.Framework.Windows.Forms;

namespace Torderel.Framework.PresentationModel.Workspaces
{
    public class SdiShellWorkspace : ShellWorkspace, ISdiWorkspace
    {
        public SdiShellWorkspace()
            : base(string.Empty)
        {
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>The work item the workspace was made for; it is active while the window is.</summary>
        public WorkItemModel.WorkItem WorkItem { get; set; }

        /// <summary>Shows the smart part in the window, set up from its window information (a modal one is shown as a dialog, which returns when it closes).</summary>
        public override void Show(object smartPart, SmartParts.ISmartPartInfo smartPartInfo)
        {
            Control control = WindowWorkspace.ControlOf(smartPart);
            var info = smartPartInfo as WindowSmartPartInfo ?? (control as SmartParts.ISmartPartInfoProvider)?.GetSmartPartInfo(typeof(WindowSmartPartInfo)) as WindowSmartPartInfo;
            base.Show(smartPart, info);
            WorkItem?.Activate();
            if (Visible)
                return;
            if (info != null)
            {
                ClientSize = info.Size ?? control.Size;
                FormBorderStyle = info.BorderStyle;
                MinimizeBox = info.MinimizeBox;
                MaximizeBox = info.MaximizeBox;
                ShowInTaskbar = info.ShowInTaskbar;
                if (info.Icon != null)
                    Icon = info.Icon;
            }
            else
            {
                ClientSize = control.Size;
            }
            if (info != null && info.Modal)
                ShowDialog();
            else
                Show();
        }

        protected override void OnActivated(System.EventArgs e)
        {
            base.OnActivated(e);
            WorkItem?.Activate();
        }

        /// <summary>Removes the smart part; the window closes with its last one.</summary>
        public override void Close(object smartPart)
        {
            base.Close(smartPart);
            if (Controls.Count == 0 && !IsDisposed)
                Close();
        }

        /// <summary>Gives the activation back to the work item that opened the dialog.</summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            WorkItemModel.WorkItem opener = WorkItem?.Parent;
            if (opener == null || opener.Status == WorkItemModel.WorkItemStatus.Terminated)
                return;
            opener.Deactivate();
            opener.Activate();
        }
    }
}
