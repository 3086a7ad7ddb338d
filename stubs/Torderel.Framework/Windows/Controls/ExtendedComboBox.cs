/*
 * Stand-in for the host control library's combo box (Torderel.Framework.Windows.Controls
 * .ExtendedComboBox): a Windows Forms combo box with a caption (kept as the accessible name; the
 * library's caption label is not rebuilt) and an event when another item is selected.
 */
using System;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedComboBox : ComboBox
    {
        public event EventHandler SelectedItemChanged;

        public string Caption
        {
            get { return AccessibleName; }
            set { AccessibleName = value; }
        }

        public CaptionAlignment CaptionAlign { get; set; }

        public int CaptionWidth { get; set; }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedItemChanged?.Invoke(this, e);
        }
    }
}
