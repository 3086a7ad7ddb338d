/*
 * Stand-in for the host control library's link (Torderel.Framework.Windows.Controls
 * .ExtendedLinkLabel): a Windows Forms link label showing its text content in its font; the hint
 * is its tool tip text, the fonts while active and the image are kept. A click on the link raises
 * LinkClicked as a plain event; the text colour (also while the mouse is over it) is the link's.
 */
using System;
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

        public DefaultImageType DefaultImageType { get; set; }

        public Color TextContentForeColor
        {
            get { return LinkColor; }
            set { LinkColor = value; }
        }

        public Color TextContentHoverForeColor
        {
            get { return ActiveLinkColor; }
            set { ActiveLinkColor = value; }
        }

        public new event EventHandler LinkClicked;

        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            LinkClicked?.Invoke(this, e);
        }
    }
}
