/*
 * Stand-in for the host control library's check box (Torderel.Framework.Windows.Controls
 * .ExtendedCheckBox): the Windows Forms check box.
 */
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedCheckBox : CheckBox
    {
    }
}
