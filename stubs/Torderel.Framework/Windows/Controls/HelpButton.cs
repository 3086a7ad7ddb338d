/*
 * Stand-in for the host control library's help button (Torderel.Framework.Windows.Controls
 * .HelpButton): a Windows Forms button; the view's click handler opens the help, the help manager
 * it may be given is kept.
 */
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.Help;

namespace Torderel.Framework.Windows.Controls
{
    public class HelpButton : Button
    {
        public IHelpManager HelpManager { get; set; }
    }
}
