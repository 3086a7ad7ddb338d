/*
 * Stand-in for the host framework's place of a smart part inside a view (Torderel.Framework
 * .Windows.Forms.SmartPartPlaceholder): it shows the smart part named by SmartPartName, filling
 * it. The smart part manager fills the placeholders of a view it creates (see SmartPartManager).
 */
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Forms
{
    public class SmartPartPlaceholder : Control
    {
        private Control smartPart;

        public SmartPartPlaceholder()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public string SmartPartName { get; set; }

        /// <summary>The control shown, or null.</summary>
        public Control SmartPart
        {
            get { return smartPart; }
            set
            {
                if (smartPart != null)
                    Controls.Remove(smartPart);
                smartPart = value;
                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                    Controls.Add(value);
                }
            }
        }
    }
}
