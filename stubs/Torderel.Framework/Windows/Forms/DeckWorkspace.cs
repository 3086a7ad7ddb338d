/*
 * Stand-in for the host framework's deck workspace (Torderel.Framework.Windows.Forms
 * .DeckWorkspace): a control that shows one smart part at a time, filling it; the last shown is on
 * top.
 */
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.Windows.Forms
{
    public class DeckWorkspace : Control, IWorkspace
    {
        public WorkItem WorkItem { get; set; }

        public object WorkspaceManager { get; set; }

        public void Show(object smartPart)
        {
            Show(smartPart, null);
        }

        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            Control control = ControlOf(smartPart);
            control.Dock = DockStyle.Fill;
            if (!Controls.Contains(control))
                Controls.Add(control);
            control.BringToFront();
        }

        public void Activate(object smartPart)
        {
            ControlOf(smartPart).BringToFront();
        }

        public void Close(object smartPart)
        {
            Controls.Remove(ControlOf(smartPart));
        }

        public object ActiveSmartPart => Controls.Count > 0 ? Controls[0] : null;

        private static Control ControlOf(object smartPart)
        {
            return (smartPart as ISmartPart)?.PlatformObject as Control ?? (Control)smartPart;
        }
    }
}
