/*
 * Stand-in for the host control library's marker provider (Torderel.Framework.Windows.Controls
 * .ExtenderProviders.MarkerProvider): it marks controls of a view as mandatory and gives them a
 * note (shown as the control's tool tip) with a link text; the colours of the library's markers
 * are kept.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls.ExtenderProviders
{
    public class MarkerProvider : Component, ISupportInitialize
    {
        private readonly Dictionary<Control, bool> mandatory = new Dictionary<Control, bool>();
        private readonly Dictionary<Control, string> linkTexts = new Dictionary<Control, string>();
        private readonly ToolTip notes = new ToolTip();

        public Color NoteFieldColor { get; set; }

        public Color LegacyFieldColor { get; set; }

        public void SetMandatory(Control control, bool value)
        {
            mandatory[control] = value;
        }

        public bool GetMandatory(Control control)
        {
            bool value;
            return mandatory.TryGetValue(control, out value) && value;
        }

        public void SetNoteText(Control control, string text)
        {
            notes.SetToolTip(control, text);
        }

        public string GetNoteText(Control control)
        {
            return notes.GetToolTip(control);
        }

        public void SetNoteLinkText(Control control, string text)
        {
            linkTexts[control] = text;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
