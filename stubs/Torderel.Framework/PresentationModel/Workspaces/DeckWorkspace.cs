/*
 * Stand-in for the host framework's deck workspace (Torderel.Framework.PresentationModel.Workspaces
 * .DeckWorkspace): a control inside a view that shows its smart parts one above the other, filling
 * it; the last one shown or activated is on top.
 */
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.Framework.PresentationModel.Workspaces
{
    public class DeckWorkspace : Panel, IWorkspace
    {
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
            control.BringToFront();
        }

        public void Activate(object smartPart)
        {
            WindowWorkspace.ControlOf(smartPart).BringToFront();
        }

        public void Close(object smartPart)
        {
            Controls.Remove(WindowWorkspace.ControlOf(smartPart));
        }
    }
}
