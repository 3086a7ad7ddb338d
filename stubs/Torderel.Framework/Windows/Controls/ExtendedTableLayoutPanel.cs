/*
 * Stand-in for the host control library's table layout panel (Torderel.Framework.Windows.Controls
 * .ExtendedTableLayoutPanel): a Windows Forms table layout panel.
 */
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedTableLayoutPanel : TableLayoutPanel
    {
    }
}
