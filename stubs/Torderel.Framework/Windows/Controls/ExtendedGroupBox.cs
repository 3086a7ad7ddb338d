/*
 * Stand-in for the host control library's group box (Torderel.Framework.Windows.Controls
 * .ExtendedGroupBox): a Windows Forms group box.
 */
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedGroupBox : GroupBox
    {
    }
}
