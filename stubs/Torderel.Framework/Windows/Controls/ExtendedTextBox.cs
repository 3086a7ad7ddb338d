/*
 * Stand-in for the host control library's text box (Torderel.Framework.Windows.Controls
 * .ExtendedTextBox): a Windows Forms text box with a caption (kept as the accessible name; the
 * library's caption label is not rebuilt); the kind of value, its format and its input mask are
 * kept, the input is not masked. SetProperty sets a property of the box by name; the text colour
 * is its fore colour, the tool tip is kept.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedTextBox : TextBox
    {
        private Alignment textAlign;

        public string Caption
        {
            get { return AccessibleName; }
            set { AccessibleName = value; }
        }

        public CaptionAlignment CaptionAlign { get; set; }

        public int CaptionWidth { get; set; }

        public FormatType TorderelFormatType { get; set; }

        public string FormatString { get; set; }

        public string InputMask { get; set; }

        public int MaxYear { get; set; }

        public string ToolTip { get; set; }

        public Color TextForeColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }

        public void SetProperty(string propertyName, object value)
        {
            GetType().GetProperty(propertyName)?.SetValue(this, value, null);
        }

        public new Alignment TextAlign
        {
            get { return textAlign; }
            set
            {
                textAlign = value;
                base.TextAlign = value == Alignment.Center ? HorizontalAlignment.Center
                    : value == Alignment.Far || value == Alignment.TopRight ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            }
        }
    }
}
