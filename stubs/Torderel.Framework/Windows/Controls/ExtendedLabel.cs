/*
 * Stand-in for the host control library's label (Torderel.Framework.Windows.Controls
 * .ExtendedLabel): a Windows Forms label whose text is placed by the library's horizontal and
 * vertical alignments.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    /// <summary>
    /// Maps horizontal and vertical alignments onto the one Windows Forms ContentAlignment through
    /// Place, run by both setters; TopLeft or TopRight forces the top row whatever VerticalAlign
    /// holds.
    /// </summary>
    public class ExtendedLabel : Label
    {
        private bool useBoldFont;

        public bool UseBoldFont
        {
            get { return useBoldFont; }
            set
            {
                useBoldFont = value;
                Font = new Font(Font, value ? Font.Style | FontStyle.Bold : Font.Style & ~FontStyle.Bold);
            }
        }

        private Alignment textAlign;
        private VerticalAlignment verticalAlign;

        public new Alignment TextAlign
        {
            get { return textAlign; }
            set
            {
                textAlign = value;
                Place();
            }
        }

        public VerticalAlignment VerticalAlign
        {
            get { return verticalAlign; }
            set
            {
                verticalAlign = value;
                Place();
            }
        }

        private void Place()
        {
            bool center = textAlign == Alignment.Center;
            bool right = textAlign == Alignment.Far || textAlign == Alignment.TopRight;
            bool top = verticalAlign == VerticalAlignment.Top || textAlign == Alignment.TopLeft || textAlign == Alignment.TopRight;
            bool bottom = verticalAlign == VerticalAlignment.Bottom;
            base.TextAlign = top ? (center ? ContentAlignment.TopCenter : right ? ContentAlignment.TopRight : ContentAlignment.TopLeft)
                : bottom ? (center ? ContentAlignment.BottomCenter : right ? ContentAlignment.BottomRight : ContentAlignment.BottomLeft)
                : center ? ContentAlignment.MiddleCenter : right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
        }
    }
}
