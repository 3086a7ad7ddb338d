/*
 * Stand-in for the host control library's panel (Torderel.Framework.Windows.Controls
 * .ExtendedPanel): a Windows Forms panel; its area (the library's colour scheme of the part of a
 * view it is) is kept.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedPanel : Panel, ISupportInitialize
    {
        public enum Areas
        {
            None,
            Normal,
            WorkArea,
            InputArea
        }

        public ExtendedPanel()
        {
        }

        public ExtendedPanel(IContainer container)
        {
            container?.Add(this);
        }

        public Areas Area { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
