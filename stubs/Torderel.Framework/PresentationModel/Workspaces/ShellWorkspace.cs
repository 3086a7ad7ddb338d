/*
 * The host stand-in's shell workspace: the main window of the shell program, which shows the
 * smart parts of the tool it runs one above the other, filling the window.
 */
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.Framework.PresentationModel.Workspaces
{
    public class ShellWorkspace : Form, IShellWorkspace
    {
        public ShellWorkspace(string key)
        {
            Key = key;
            Text = key;
            ClientSize = new System.Drawing.Size(800, 600);
        }

        public string Key { get; }

        public void Show(object smartPart)
        {
            Show(smartPart, null);
        }

        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            Control control = WindowWorkspace.ControlOf(smartPart);
            if (!Controls.Contains(control))
            {
                control.Dock = DockStyle.Fill;
                Controls.Add(control);
            }
            if (!string.IsNullOrEmpty(smartPartInfo?.Title))
                Text = smartPartInfo.Title;
            control.BringToFront();
        }

        public void Activate(object smartPart)
        {
            WindowWorkspace.ControlOf(smartPart).BringToFront();
            Activate();
        }

        public void Close(object smartPart)
        {
            Controls.Remove(WindowWorkspace.ControlOf(smartPart));
        }
    }
}
