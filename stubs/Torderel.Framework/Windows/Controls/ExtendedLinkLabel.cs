/*
 * Stand-in for the host control library's link (Torderel.Framework.Windows.Controls
 * .ExtendedLinkLabel): a Windows Forms link label showing its text content in its font; the hint
 * is its tool tip text, the fonts while active and the image are kept.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedLinkLabel : LinkLabel
    {
        public string TextContent
        {
            get { return Text; }
            set { Text = value; }
        }

        public Font TextContentFont
        {
            get { return Font; }
            set { Font = value; }
        }

        public Font TextContentActivatedFont { get; set; }

        public Font TextContentActivatedHoverFont { get; set; }

        public string HintContent
        {
            get { return AccessibleDescription; }
            set { AccessibleDescription = value; }
        }

        public bool UseDefaultImageContent { get; set; }
    }
}
