/*
 * Stand-in for the host framework's element host (Torderel.Framework.WinForms.TorderelElementHost):
 * the Windows Forms control that hosts a WPF element in the framework's views.
 */
using System.Windows.Forms.Integration;

namespace Torderel.Framework.WinForms
{
    public class TorderelElementHost : ElementHost
    {
    }
}
