/*
 * Stand-in for the host framework's description of a smart part shown in its own window
 * (Torderel.Framework.Windows.Forms.WindowSmartPartInfo): the window's title and look, read by the
 * window workspace when it opens the window.
 */
using System.Drawing;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.Framework.Windows.Forms
{
    public class WindowSmartPartInfo : SmartPartInfo
    {
        public bool Modal { get; set; }

        public bool ControlBox { get; set; } = true;

        public bool MinimizeBox { get; set; } = true;

        public bool MaximizeBox { get; set; } = true;

        public bool ShowIcon { get; set; } = true;

        public bool ShowInTaskbar { get; set; } = true;

        public bool AllowClose { get; set; } = true;

        public FormBorderStyle BorderStyle { get; set; } = FormBorderStyle.Sizable;

        public FormStartPosition StartPosition { get; set; } = FormStartPosition.WindowsDefaultLocation;

        public IButtonControl AcceptButton { get; set; }

        public IButtonControl CancelButton { get; set; }

        public Icon Icon { get; set; }

        public Size? Size { get; set; }

        public Size? MinimumSize { get; set; }

        public Size? MaximumSize { get; set; }

        public Point? Location { get; set; }
    }
}
