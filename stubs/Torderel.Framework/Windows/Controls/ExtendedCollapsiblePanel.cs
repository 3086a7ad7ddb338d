/*
 * Stand-in for the host control library's collapsible panel (Torderel.Framework.Windows.Controls
 * .ExtendedCollapsiblePanel): a Windows Forms panel under a caption bar; a click on the caption
 * folds the panel to its caption and opens it again.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedCollapsiblePanel : Panel
    {
        private readonly Label captionBar = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft, BackColor = SystemColors.ControlLight };
        private int expandedHeight;

        public ExtendedCollapsiblePanel()
        {
            captionBar.Font = new Font(captionBar.Font, FontStyle.Bold);
            captionBar.Click += (sender, e) => Collapsed = !Collapsed;
            Controls.Add(captionBar);
            ControlAdded += (sender, e) => captionBar.SendToBack();
        }

        public string Caption
        {
            get { return captionBar.Text; }
            set { captionBar.Text = value; }
        }

        public bool Collapsed
        {
            get { return expandedHeight > 0; }
            set
            {
                if (value == Collapsed)
                    return;
                if (value)
                {
                    expandedHeight = Height;
                    Height = captionBar.Height;
                }
                else
                {
                    Height = expandedHeight;
                    expandedHeight = 0;
                }
            }
        }
    }
}
