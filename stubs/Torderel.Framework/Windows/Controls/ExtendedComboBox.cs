/*
 * Stand-in for the host control library's combo box (Torderel.Framework.Windows.Controls
 * .ExtendedComboBox): a Windows Forms combo box with a caption (kept as the accessible name; the
 * library's caption label is not rebuilt), the library's names of the drop-down styles and an
 * event when another item is selected.
 */
using System;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedComboBox : ComboBox
    {
        public enum ExtendedComboBoxStyle
        {
            Simple = ComboBoxStyle.Simple,
            DropDown = ComboBoxStyle.DropDown,
            DropDownList = ComboBoxStyle.DropDownList
        }

        public event EventHandler SelectedItemChanged;

        public new ExtendedComboBoxStyle DropDownStyle
        {
            get { return (ExtendedComboBoxStyle)base.DropDownStyle; }
            set { base.DropDownStyle = (ComboBoxStyle)value; }
        }

        public string Caption
        {
            get { return AccessibleName; }
            set { AccessibleName = value; }
        }

        public CaptionAlignment CaptionAlign { get; set; }

        public int CaptionWidth { get; set; }

        public bool AutoSetCaption { get; set; }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedItemChanged?.Invoke(this, e);
        }
    }
}
